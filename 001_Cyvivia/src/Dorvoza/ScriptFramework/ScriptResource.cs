/*
 * Holds a file's name and its bytes, read in one pass from a path or taken from another resource.
 */
using System;
using System.IO;

namespace Dorvoza.ScriptFramework
{
    public class ScriptResource
    {
        public ScriptResource()
        {
        }

        public ScriptResource(String fullPath)
        {
            FileName = Path.GetFileName(fullPath);
            using (var stream = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
            {
                // The byte array is indexed by int, so a file longer than Int32.MaxValue bytes is
                // refused.
                if (stream.Length > Int32.MaxValue)
                {
                    throw new InvalidOperationException("File is too large");
                }
                Bytes = new byte[stream.Length];
                stream.Read(Bytes, 0, (int) stream.Length);
            }
        }

        /// <summary>
        /// The copy shares the same byte array as the source, so changing one's contents changes
        /// the other's.
        /// </summary>
        public ScriptResource(ScriptResource r)
        {
            FileName = r.FileName; 
            Bytes = r.Bytes;
        }

        public string FileName { get; set; }
        public byte[] Bytes { get; set; }
    }
}
