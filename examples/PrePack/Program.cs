using System;
using BL.NewFiji.Extension;
using Motorola.CommonTool.CPService;
using Motorola.CommonTool.DL.Interface;

namespace PrePack
{
    // stands for the CPS host: pre-packs the codeplug file args[0] and writes it to standard output
    public class Program
    {
        public static void Main(string[] args)
        {
            // Without an argument, args[0] throws IndexOutOfRangeException before any file is
            // read.
            XmlDLDocument doc = new XmlDLDocument(args[0]);
            ICpServiceExt ext = new NewFijiExt();
            ext.OnPrePackData(doc);
            // Writes the whole document, as OnPrePackData left it, to standard output.
            doc.Save(Console.Out);
        }
    }
}
