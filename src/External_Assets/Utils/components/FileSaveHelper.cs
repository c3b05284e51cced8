/*
 * Writes text files, creating or overwriting the named file: either one string or each list item,
 * each followed by a line break.
 */
using System.IO;
using UnityEngine;

using System.Collections.Generic;
using Object = System.Object;

namespace Assets.External_Assets.Utils.components
{
    public class FileSaveHelper
    {
        public static void Save(string fileName, string data)
        {
            var writer = File.CreateText(fileName);
            
            // WriteLine adds a line break, so the file always ends with one.
            writer.WriteLine(data);

            writer.Close();
        }

        public static void Save(string fileName, List<string> data)
        {
            var writer = File.CreateText(fileName);

            // An empty list leaves an empty file.
            for (int i = 0; i < data.Count; i++)
            {
                var item = data[i];
                writer.WriteLine(item);
            }

            writer.Close();
        }
        
    }
}
