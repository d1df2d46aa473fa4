// Stand-in for the CPS host's Motorola.CommonTool.ResourceManager assembly.
using System;
using System.IO;

namespace Motorola.CommonTool.ResourceManager
{
    public interface IResourceService
    {
        string GetString(string key, string language);
    }

    public static class ResourceServiceSingleton
    {
        private static readonly IResourceService instance = new StringTable();

        public static IResourceService LanguageResource()
        {
            return instance;
        }
    }

    // string table, strings.txt: key language text
    internal class StringTable : IResourceService
    {
        public string GetString(string key, string language)
        {
            foreach (string line in File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "strings.txt"))
            {
                string[] f = line.Split(new char[] { ' ' }, 3);
                if (f[0] == key && f[1] == language)
                {
                    return f[2];
                }
            }
            return null;
        }
    }
}
