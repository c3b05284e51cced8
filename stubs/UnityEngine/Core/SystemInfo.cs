// Stand-in for UnityEngine's SystemInfo (Unity is not available here): a device id kept in the data folder, so it is stable per profile.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Engine.DataPath, "device-id.txt");
                if (File.Exists(file)) return File.ReadAllText(file).Trim();
                string id = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(Engine.DataPath);
                File.WriteAllText(file, id);
                return id;
            }
        }
    }
}
