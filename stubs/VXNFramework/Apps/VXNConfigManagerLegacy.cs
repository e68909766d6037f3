// Stand-in for VXNFramework.Apps (the maker's own framework, which can't be had): keeps a
// [Serializable] settings object in a binary file in the user's application-data folder.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VXNFramework.Apps
{
    public static class VXNConfigManagerLegacy
    {
        /// <summary>Loads the type's settings from its default file; a missing file gives a fresh object.</summary>
        public static object LoadBIN(Type type)
        {
            return LoadBIN("", type);
        }

        /// <summary>Loads settings from path (empty: the type's default file); a missing file gives a fresh object.</summary>
        public static object LoadBIN(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
                path = DefaultPath(type);
            if (!File.Exists(path))
                return Activator.CreateInstance(type);
            using (FileStream stream = File.OpenRead(path))
                return new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>Writes the object to its type's default file, creating the folder.</summary>
        public static void SaveBIN(object settings)
        {
            string path = DefaultPath(settings.GetType());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, settings);
        }

        // <application data>/<assembly name>/<type name>.bin, looked up on each call.
        static string DefaultPath(Type type)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(folder, type.Assembly.GetName().Name, type.Name + ".bin");
        }
    }
}
