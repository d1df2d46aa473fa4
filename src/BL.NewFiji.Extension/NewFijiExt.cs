/*
 * Before a document is packed, rewrites its channel and frequency-table fields, but only for radio
 * models whose product is "IPNEWFIJI". The other ICpServiceExt hooks are empty. OnPrePackData
 * looks up the model, then runs PrepackChannelNumber and then PrepackFrequencyTable. Both methods
 * pick a mode from the same two DynamicSetting fields. Repeater mode applies when the frequency
 * table is unmodified and alwayRepeater is set. Preset mode applies otherwise.
 */
using System;
using Motorola.CommonTool.CPService;
using Motorola.CommonTool.DL.Interface;
using Motorola.CommonTool.ResourceManager;
namespace BL.NewFiji.Extension
{
    public class NewFijiExt : ICpServiceExt
    {
        #region ICpServiceExt 成员

        void ICpServiceExt.OnCreatedDefaultData(IDLDocument doc)
        {

        }

        void ICpServiceExt.OnUnpackedData(IDLDocument doc)
        {

        }

        void ICpServiceExt.OnPrePackData(IDLDocument doc)
        {
            // The model is found from the document's radio model and version, and its Product
            // string decides whether any pre-pack changes run.
            CpModel cpmodel = CPServiceFactory.CpModelInfor.GetCpModel(doc.RadioInfor.Model, doc.RadioInfor.Version);
            if (cpmodel.Product == "IPNEWFIJI")
            {
                //因为FRS6 的 chan number的索引字段有2个值了
                PrepackChannelNumber(doc);
                PrepackFrequencyTable(doc);
            }
        }

        /// <summary>
        /// pre-pack frequency table
        /// </summary>
        /// <param name="doc"></param>
        private void PrepackFrequencyTable(IDLDocument doc)
        {
            IRecSet set = doc.Root.GetSet("/root/FR/Frequencies/Frequency");
            //频率表上代表repeater enable 的控件有两个
            //1.dynamicSetting这个控件是手动的
            //2.repater enable 这个控件是自动的
            bool isRepeaterEnable = (doc.Root.GetField("/root/DY/DynamicSetting/alwayRepeater") as IBoolField).Value;
            // The flag comes from the list field's absolute index: index 0 gives false and any
            // nonzero index gives true.
            bool isFreqTblModified = Convert.ToBoolean((doc.Root.GetField("/root/DY/DynamicSetting/isFreqTblModified") as IListField).AbsIndex);
            int numberOfFreqPair = Convert.ToInt32((doc.Root.GetField("/root/DY/DynamicSetting/numberOfFreqPair") as IRangeField).Value);
            double RxStartFreq = (doc.Root.GetField("/root/ER/ErgoModel/rxStartFreq") as IRangeField).Value;

            IRangeField iNumberOfFrequency = doc.Root.GetField("/root/DY/DynamicSetting/numberOfFrequency") as IRangeField;
            // The loop bound is the field's Max, not its current Value, so every row up to the
            // maximum is rewritten, whatever frequency count is active.
            for (int i = 0; i < iNumberOfFrequency.Max; i++)
            {
                if (isFreqTblModified==false&&isRepeaterEnable==true)
                {
                    // In repeater mode the first numberOfFreqPair rows stay as they are. For
                    // example, with 4 pairs, rows 4 to 7 get txIndex 0 and txFreq set to
                    // RxStartFreq. They also get their frequency from the txFreq of rows 0 to 3,
                    // which this loop never changes. Rows 8 and up only have txIndex and txFreq
                    // reset.
                    if (i >= numberOfFreqPair)
                    {
                        (set[i, "txIndex"] as IRangeField).Value = 0;
                        (set[i, "txFreq"] as IRangeField).Value = RxStartFreq;
                        if (i < 2 * numberOfFreqPair)
                        {
                            (set[i, "frequency"] as IRangeField).Value = (set[i - numberOfFreqPair, "txFreq"] as IRangeField).Value;
                        }
                    }
                }
                else
                {
                    //preset mode: reset txIndex and txFreq
                    (set[i, "txIndex"] as IRangeField).Value = 0;
                    (set[i, "txFreq"] as IRangeField).Value = RxStartFreq;
                }              
            }

            // repeaterAccessEnable follows the same mode test as the loop above.
            if (isFreqTblModified==false&&isRepeaterEnable==true)
            {
                (doc.Root.GetField("/root/DY/DynamicSetting/repeaterAccessEnable") as IBoolField).Value = true;
            }
            else
            {
                (doc.Root.GetField("/root/DY/DynamicSetting/repeaterAccessEnable") as IBoolField).Value = false;
            }

            IResourceService resService = ResourceServiceSingleton.LanguageResource();
            // The list's display string is compared with the "TVibrator" resource text in the
            // document's language. vibracallEn is therefore true only when the stored string
            // matches that localized text.
            if ((doc.Root.GetField("/root/DY/DynamicSetting/lastCallTone") as IListField).StrValue == resService.GetString("TVibrator", doc.Language))
            {
                (doc.Root.GetField("/root/DY/DynamicSetting/vibracallEn") as IBoolField).Value = true;
            }
            else 
            {
                (doc.Root.GetField("/root/DY/DynamicSetting/vibracallEn") as IBoolField).Value = false;
            }
        }

        /// <summary>
        /// pre-pack chan number index
        /// </summary>
        /// <param name="doc"></param>
        private void PrepackChannelNumber(IDLDocument doc)
        {
            bool isFreqTblModified = Convert.ToBoolean((doc.Root.GetField("/root/DY/DynamicSetting/isFreqTblModified") as IListField).AbsIndex);
            bool isRepeaterEnable = (doc.Root.GetField("/root/DY/DynamicSetting/alwayRepeater") as IBoolField).Value;
            int numberOfFreqPair = Convert.ToInt32((doc.Root.GetField("/root/DY/DynamicSetting/numberOfFreqPair") as IRangeField).Value);
            // maxDynNumOfChannels becomes numberOfChannels in both modes. In repeater mode it is
            // also both the starting repeater channel and the repeater channel count.
            int maxDynNumOfChannels = Convert.ToInt32((doc.Root.GetField("/root/DY/DynamicSetting/maxDynNumOfChannels") as IRangeField).Value);

            // In repeater mode the second block of channels receives, as rxFreq, the txFreq list
            // index of the matching channel in the first block. For example, with 8 dynamic
            // channels, channel 8 takes channel 0's index and channel 15 takes channel 7's. The
            // channel set must therefore hold at least twice maxDynNumOfChannels rows.
            if (isFreqTblModified==false&&isRepeaterEnable==true)
            {
                CpModel cpmodel = CPServiceFactory.CpModelInfor.GetCpModel(doc.RadioInfor.Model, doc.RadioInfor.Version);
                // Only the IRNA region has numberOfFrequency forced to 56 in repeater mode. Other
                // regions keep the current value, while preset mode sets it to numberOfFreqPair.
                if (cpmodel.Region =="IRNA")
                {
                    (doc.Root.GetField("/root/DY/DynamicSetting/numberOfFrequency") as IRangeField).Value = 56;
                }
                (doc.Root.GetField("/root/DY/DynamicSetting/startTxRepeaterChannel") as IRangeField).Value = maxDynNumOfChannels;
                (doc.Root.GetField("/root/DY/DynamicSetting/maxRepeaterChannels") as IRangeField).Value = maxDynNumOfChannels;
                (doc.Root.GetField("/root/DY/DynamicSetting/enClsRepeater") as IBoolField).Value = true;

                //set rxFreq while the repeater is enable
                IRecSet channelSet = doc.Root.GetSet("/root/CH/Channels/Channel");
                //set rxFreq
                for (int i = 0; i < maxDynNumOfChannels; i++)
                {
                    (channelSet[i + maxDynNumOfChannels, "rxFreq"] as IListField).AbsIndex = (channelSet[i, "txFreq"] as IListField).AbsIndex;
                }
            }
            else
            {
                (doc.Root.GetField("/root/DY/DynamicSetting/numberOfFrequency") as IRangeField).Value = numberOfFreqPair;
                (doc.Root.GetField("/root/DY/DynamicSetting/startTxRepeaterChannel") as IRangeField).Value = 0;
                (doc.Root.GetField("/root/DY/DynamicSetting/maxRepeaterChannels") as IRangeField).Value = 0;
                (doc.Root.GetField("/root/DY/DynamicSetting/enClsRepeater") as IBoolField).Value = false;
            }
            (doc.Root.GetField("/root/DY/DynamicSetting/numberOfChannels") as IRangeField).Value = maxDynNumOfChannels;
            (doc.Root.GetField("/root/DY/DynamicSetting/lastChannel") as IRangeField).Value = 0;
        }

        /// <summary>
        /// This and the remaining transform hooks leave the document unchanged.
        /// </summary>
        void ICpServiceExt.OnPreTransformCP2GUI(IDLDocument doc)
        {

        }

        void ICpServiceExt.OnTransformCP2GUI(IDLDocument doc)
        {

        }

        void ICpServiceExt.OnPreTransformGUI2CP(IDLDocument doc)
        {

        }

        void ICpServiceExt.OnTransformGUI2CP(IDLDocument doc)
        {

        }

        #endregion
    }
}
