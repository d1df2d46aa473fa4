// Stand-in for the CPS host's Motorola.CommonTool.CPService assembly.
using System;
using System.IO;
using System.Linq;
using Motorola.CommonTool.DL.Interface;

namespace Motorola.CommonTool.CPService
{
    public interface ICpServiceExt
    {
        void OnCreatedDefaultData(IDLDocument doc);
        void OnUnpackedData(IDLDocument doc);
        void OnPrePackData(IDLDocument doc);
        void OnPreTransformCP2GUI(IDLDocument doc);
        void OnTransformCP2GUI(IDLDocument doc);
        void OnPreTransformGUI2CP(IDLDocument doc);
        void OnTransformGUI2CP(IDLDocument doc);
    }

    public class CpModel
    {
        public string Product { get; set; }
        public string Region { get; set; }
    }

    public static class CPServiceFactory
    {
        public static readonly CpModelCatalogue CpModelInfor = new CpModelCatalogue();
    }

    // model catalogue, models.txt: model version product region
    public class CpModelCatalogue
    {
        public CpModel GetCpModel(string model, string version)
        {
            string[] entry = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "models.txt").Select(line => line.Split(' ')).First(f => f[0] == model && f[1] == version);
            return new CpModel { Product = entry[2], Region = entry[3] };
        }
    }
}
