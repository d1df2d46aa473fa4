/*
 * Checks what OnPrePackData leaves in codeplug.xml. Each test may first edit settings, the
 * language or the model of the document, then calls PrePack. It then reads the results back
 * through the helpers, which look up dynamic settings by name and the first four frequency
 * records.
 */
using System.IO;
using System.Linq;
using Motorola.CommonTool.CPService;
using Motorola.CommonTool.DL.Interface;
using Xunit;

namespace BL.NewFiji.Extension.Tests
{
    public class NewFijiExtTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test loads codeplug.xml afresh and no
        /// edits carry over. The field is typed XmlDLDocument because the interface lacks the
        /// Language setter and Save.
        /// </summary>
        private XmlDLDocument doc = new XmlDLDocument("codeplug.xml");

        private void PrePack()
        {
            ICpServiceExt ext = new NewFijiExt();
            ext.OnPrePackData(doc);
        }

        private object Setting(string name)
        {
            return doc.Root.GetField("/root/DY/DynamicSetting/" + name);
        }

        private double Range(string name)
        {
            return (Setting(name) as IRangeField).Value;
        }

        private bool Bool(string name)
        {
            return (Setting(name) as IBoolField).Value;
        }

        private double[] Frequencies(string field)
        {
            IRecSet set = doc.Root.GetSet("/root/FR/Frequencies/Frequency");
            // Reads records 0 to 3 only, so the table must hold at least four.
            return Enumerable.Range(0, 4).Select(i => (set[i, field] as IRangeField).Value).ToArray();
        }

        [Fact]
        public void RepeaterModeSetsRepeaterChannelsAndPairedFrequencies()
        {
            PrePack();
            IRecSet channels = doc.Root.GetSet("/root/CH/Channels/Channel");
            Assert.Equal(new int[] { 0, 1, 4, 5 }, Enumerable.Range(0, 4).Select(i => (channels[i, "rxFreq"] as IListField).AbsIndex));
            Assert.Equal(new double[] { 56, 2, 2, 2, 0 }, new string[] { "numberOfFrequency", "startTxRepeaterChannel", "maxRepeaterChannels", "numberOfChannels", "lastChannel" }.Select(Range));
            Assert.True(Bool("enClsRepeater") && Bool("repeaterAccessEnable"));
            // The first two entries are paired with 467.1 and 467.2 through txIndex and txFreq
            // below, while the last two get txIndex 0 and txFreq 462.5.
            Assert.Equal(new double[] { 462.1, 462.2, 467.1, 467.2 }, Frequencies("frequency"));
            Assert.Equal(new double[] { 1, 2, 0, 0 }, Frequencies("txIndex"));
            Assert.Equal(new double[] { 467.1, 467.2, 462.5, 462.5 }, Frequencies("txFreq"));
        }

        [Theory]
        [InlineData(1, true)]
        [InlineData(0, false)]
        public void PresetModeResetsTheFrequencyTable(int isFreqTblModified, bool alwayRepeater)
        {
            (Setting("isFreqTblModified") as IListField).AbsIndex = isFreqTblModified;
            (Setting("alwayRepeater") as IBoolField).Value = alwayRepeater;
            PrePack();
            // Both rows expect the same reset table: two frequencies, no repeater channels and
            // every txFreq at 462.5.
            Assert.Equal(new double[] { 2, 0, 0 }, new string[] { "numberOfFrequency", "startTxRepeaterChannel", "maxRepeaterChannels" }.Select(Range));
            Assert.False(Bool("enClsRepeater") || Bool("repeaterAccessEnable"));
            Assert.Equal(new double[] { 0, 0, 0, 0 }, Frequencies("txIndex"));
            Assert.Equal(new double[] { 462.5, 462.5, 462.5, 462.5 }, Frequencies("txFreq"));
        }

        [Theory]
        [InlineData("en-US", 2, true)]
        [InlineData("en-US", 0, false)]
        [InlineData("zh-CN", 2, false)]
        public void VibrateCallFollowsTheLastCallToneInTheDocumentsLanguage(string language, int lastCallTone, bool vibracallEn)
        {
            doc.Language = language;
            (Setting("lastCallTone") as IListField).AbsIndex = lastCallTone;
            PrePack();
            // Index 2 turns vibrate on for en-US but not for zh-CN, so the list index alone
            // doesn't decide it.
            Assert.Equal(vibracallEn, Bool("vibracallEn"));
        }

        [Fact]
        public void OtherProductComesOutAsItWentIn()
        {
            doc.RadioInfor.Model = "XP300";
            StringWriter before = new StringWriter(), after = new StringWriter();
            // Save writes only the XML, so the model change shows in neither string. Equal output
            // means pre-pack changed nothing for XP300.
            doc.Save(before);
            PrePack();
            doc.Save(after);
            Assert.Equal(before.ToString(), after.ToString());
        }

        [Fact]
        public void RepeaterModeOutsideIrnaKeepsNumberOfFrequency()
        {
            doc.RadioInfor.Model = "NF200";
            PrePack();
            // The default model gives 56 in the repeater test, while NF200 keeps 4.
            Assert.Equal(4, Range("numberOfFrequency"));
        }
    }
}
