/*
 * Creates a directory only when missing; Directory.CreateDirectory also creates missing parent
 * folders.
 */
using System.IO;

namespace ETModel
{
    public static class StringHelper
    {
        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
