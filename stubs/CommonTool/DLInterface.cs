// Stand-in for the CPS host's Motorola.CommonTool.DL.Interface assembly.
using System.IO;
using System.Xml;

namespace Motorola.CommonTool.DL.Interface
{
    public interface IDLDocument
    {
        IDLElement Root { get; }
        RadioInfor RadioInfor { get; }
        string Language { get; }
    }

    public interface IDLElement
    {
        object GetField(string path);
        IRecSet GetSet(string path);
    }

    public interface IRecSet
    {
        object this[int index, string field] { get; }
    }

    public interface IBoolField
    {
        bool Value { get; set; }
    }

    public interface IRangeField
    {
        double Value { get; set; }
        double Max { get; }
    }

    public interface IListField
    {
        int AbsIndex { get; set; }
        string StrValue { get; }
    }

    public class RadioInfor
    {
        public string Model { get; set; }
        public string Version { get; set; }
    }

    // codeplug XML: model, version and language on the root, a field's value in its text, max and items ("a|b") as attributes
    public class XmlDLDocument : IDLDocument, IDLElement
    {
        private XmlDocument xml = new XmlDocument { PreserveWhitespace = true };

        public XmlDLDocument(string path)
        {
            xml.Load(path);
            XmlElement root = xml.DocumentElement;
            RadioInfor = new RadioInfor { Model = root.GetAttribute("model"), Version = root.GetAttribute("version") };
            Language = root.GetAttribute("language");
        }

        public IDLElement Root { get { return this; } }
        public RadioInfor RadioInfor { get; private set; }
        public string Language { get; set; }

        public object GetField(string path)
        {
            return new XmlField { element = (XmlElement)xml.SelectSingleNode(path) };
        }

        public IRecSet GetSet(string path)
        {
            return new XmlRecSet { records = xml.SelectNodes(path) };
        }

        public void Save(TextWriter writer)
        {
            xml.Save(writer);
        }
    }

    internal class XmlRecSet : IRecSet
    {
        internal XmlNodeList records;

        public object this[int index, string field]
        {
            get { return new XmlField { element = records[index][field] }; }
        }
    }

    internal class XmlField : IBoolField, IRangeField, IListField
    {
        internal XmlElement element;

        bool IBoolField.Value
        {
            get { return XmlConvert.ToBoolean(element.InnerText); }
            set { element.InnerText = XmlConvert.ToString(value); }
        }

        double IRangeField.Value
        {
            get { return XmlConvert.ToDouble(element.InnerText); }
            set { element.InnerText = XmlConvert.ToString(value); }
        }

        public double Max
        {
            get { return XmlConvert.ToDouble(element.GetAttribute("max")); }
        }

        public int AbsIndex
        {
            get { return XmlConvert.ToInt32(element.InnerText); }
            set { element.InnerText = XmlConvert.ToString(value); }
        }

        public string StrValue
        {
            get { return element.GetAttribute("items").Split('|')[AbsIndex]; }
        }
    }
}
