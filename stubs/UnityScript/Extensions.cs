// Stand-in for UnityScript's runtime library: only the array length helper that compiled
// UnityScript code calls.
using System;

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(Array array) => array.Length;
    }
}
