/*
 * Checks the exact bytes each GT1P command builder produces, and checks that the reported count
 * equals the array length. Builders called with an item or argument count that the overload does
 * not take must return null with a count of 0. The cases cover the enum and int overloads side by
 * side, the single and many-item forms of the memory switch commands, clamping and truncation of
 * values to one byte, and lengths sent low byte first.
 */
using System;
using JaltaNex;
using Xunit;

namespace TouchLevelTests
{
    public class GT1PTests
    {
        /// <summary>
        /// xUnit creates a new instance for each fact, so every test starts with its own builder
        /// and count.
        /// </summary>
        private readonly GT1P gt = new GT1P();
        private int count;

        /// <summary>
        /// BitConverter writes uppercase hex pairs joined by dashes. Comparing the count with the
        /// array length also shows that the builder reports exactly the bytes it returns.
        /// </summary>
        private static void AssertCommand(string hex, byte[] data, int count)
        {
            Assert.Equal(hex, BitConverter.ToString(data));
            Assert.Equal(data.Length, count);
        }

        /// <summary>
        /// A refusal must show in both outputs: a null array and a count of 0.
        /// </summary>
        private static void AssertRefused(byte[] data, int count)
        {
            Assert.Null(data);
            Assert.Equal(0, count);
        }

        [Fact]
        public void TouchSettingPackageSelectionSendsLocation()
        {
            // The package location is sent as the last byte, so location 5 gives 05.
            AssertCommand("1F-4B-70-10-05", gt.TouchSettingPackageSelection(5, out count), count);
        }

        [Fact]
        public void SingleMultiTouchModeSendsModeInBothForms()
        {
            // The enum Multi3 and the plain number 10 both end up as the fourth byte, giving 03
            // and 0A.
            AssertCommand("1F-50-01-03", gt.Single_MultiTOuchMode(GT1P.Single_MultiTouchModeSelection.Multi3, out count), count);
            AssertCommand("1F-50-01-0A", gt.Single_MultiTOuchMode(10, out count), count);
        }

        [Fact]
        public void TouchParameterSetBuildsEachOverload()
        {
            // Threshold without a value sends only the item byte 00. SignalGain appends one value
            // byte, and StandardReferenceSet appends two.
            AssertCommand("1F-4B-70-00", gt.TouchParameterSet(GT1P.TouchParameterSetItem.Threshold, out count), count);
            AssertCommand("1F-4B-70-04-09", gt.TouchParameterSet(GT1P.TouchParameterSetItem.SignalGain, 9, out count), count);
            AssertCommand("1F-4B-70-06-01-02", gt.TouchParameterSet(GT1P.TouchParameterSetItem.StandardReferenceSet, 1, 2, out count), count);
            // The int overloads take the raw item number and give the same layouts as the enum
            // ones.
            AssertCommand("1F-4B-70-08", gt.TouchParameterSet(8, out count), count);
            AssertCommand("1F-4B-70-07-03", gt.TouchParameterSet(7, 3, out count), count);
            AssertCommand("1F-4B-70-06-01-02", gt.TouchParameterSet(6, 1, 2, out count), count);
        }

        [Fact]
        public void TouchParameterSetRefusesItemsAnOverloadDoesNotTake()
        {
            // Each overload accepts only the items whose value count it carries. Here the cases
            // are an unknown item 0x99, StandardReferenceSet with one value, Threshold with two,
            // and the int overloads with item 0 without a value, item 6 with one and item 0 with
            // two.
            AssertRefused(gt.TouchParameterSet((GT1P.TouchParameterSetItem)0x99, out count), count);
            AssertRefused(gt.TouchParameterSet(GT1P.TouchParameterSetItem.StandardReferenceSet, 1, out count), count);
            AssertRefused(gt.TouchParameterSet(GT1P.TouchParameterSetItem.Threshold, 1, 2, out count), count);
            AssertRefused(gt.TouchParameterSet(0, out count), count);
            AssertRefused(gt.TouchParameterSet(6, 1, out count), count);
            AssertRefused(gt.TouchParameterSet(0, 1, 2, out count), count);
        }

        [Fact]
        public void TouchPanelDataTransmitOnOffSendsSwitch()
        {
            AssertCommand("1F-50-20-01", gt.TouchPanelDataTransmitOnOff(GT1P.TouchPanelDataTransmitOnOffSelection.on, out count), count);
            AssertCommand("1F-50-20-00", gt.TouchPanelDataTransmitOnOff(0, out count), count);
            // Single_MultiTOuchMode given the on/off enum builds the transmit on/off command
            // 1F-50-20 rather than a touch mode command.
            AssertCommand("1F-50-20-00", gt.Single_MultiTOuchMode(GT1P.TouchPanelDataTransmitOnOffSelection.off, out count), count);
        }

        [Fact]
        public void BacklightBrightnessIsClampedToAByte()
        {
            // The brightness is clamped to 0..255: 128 gives 80, -5 gives 00, and 300 gives FF.
            AssertCommand("1F-58-80", gt.BacklightBrightnessSetting(128, out count), count);
            AssertCommand("1F-58-00", gt.BacklightBrightnessSetting(-5, out count), count);
            AssertCommand("1F-58-FF", gt.BacklightBrightnessSetting(300, out count), count);
        }

        [Fact]
        public void InitializeIsEscAt()
        {
            AssertCommand("1B-40", gt.Initialize(out count), count);
        }

        [Fact]
        public void MemorySwitchWriteBuildsOneItemAndPairForms()
        {
            // MemSwitch.TouchThreshold is switch 3B (59). The value 0x1FF keeps only its low byte
            // FF.
            AssertCommand("1F-28-65-03-3B-FF", gt.memorySwitchWrite(GT1P.MemSwitch.TouchThreshold, 0x1FF, out count), count);
            AssertCommand("1F-28-65-03-3A-08", gt.memorySwitchWrite(58, 8, out count), count);
            // An array with one switch/value pair uses the short form. Two pairs switch to the
            // list form: FF, the pair count 02, then each switch and value in order.
            AssertCommand("1F-28-65-03-3B-3C", gt.memorySwitchWrite(new[] { 59, 60 }, out count), count);
            AssertCommand("1F-28-65-03-FF-02-3B-3C-3A-03", gt.memorySwitchWrite(new[] { 59, 60, 58, 3 }, out count), count);
        }

        [Fact]
        public void MemorySwitchWriteRefusesIncompletePairs()
        {
            // An array of odd length leaves a switch without a value, so it is refused.
            AssertRefused(gt.memorySwitchWrite(new[] { 59 }, out count), count);
            AssertRefused(gt.memorySwitchWrite(new[] { 59, 60, 58 }, out count), count);
        }

        [Fact]
        public void PackageStoreHeadersSendLengthLowByteFirst()
        {
            AssertCommand("1F-28-65-1C-02", gt.TouchSettingPackageDataStoreHeader(2, out count), count);
            // The extended header sends 0x1234 as 34 12, low byte first.
            AssertCommand("1F-28-65-1D-03-34-12", gt.TouchSettingPackageDataStoreExtendedHeader(3, 0x1234, out count), count);
        }

        [Fact]
        public void MemorySwitchDataSendBuildsOneAndManyItemReads()
        {
            AssertCommand("1F-28-65-04-3B", gt.memorySwitchDataSend(59, out count), count);
            // MemSwitch.TouchSettingPack is switch 3F. In the list form FF is followed by the item
            // count, so three items give 03 and then 05, 3A, 3B.
            AssertCommand("1F-28-65-04-3F", gt.memorySwitchDataSend(GT1P.MemSwitch.TouchSettingPack, out count), count);
            AssertCommand("1F-28-65-04-FF-03-05-3A-3B", gt.memorySwitchDataSend(new[] { 5, 58, 59 }, out count), count);
            // TouchSignalGain and TouchThreshold are switches 3A and 3B.
            AssertCommand("1F-28-65-04-FF-02-3A-3B", gt.memorySwitchDataSend(new[] { GT1P.MemSwitch.TouchSignalGain, GT1P.MemSwitch.TouchThreshold }, out count), count);
        }

        [Fact]
        public void MemorySwitchDataSendRefusesEmptyLists()
        {
            // An empty list has nothing to read, so both list overloads refuse it.
            AssertRefused(gt.memorySwitchDataSend(new int[0], out count), count);
            AssertRefused(gt.memorySwitchDataSend(new GT1P.MemSwitch[0], out count), count);
        }

        [Fact]
        public void ProductStatusSendBuildsItemAndPageQueries()
        {
            // TouchThreshold_current is item 73, the item that TouchModule answers with its
            // threshold byte.
            AssertCommand("1F-28-65-40-73", gt.productStatusSend(GT1P.ProductStatusItem.TouchThreshold_current, out count), count);
            AssertCommand("1F-28-65-40-20", gt.productStatusSend(0x20, out count), count);
            // The three-argument form appends two more bytes after the item, here 01 02 and 00 03.
            AssertCommand("1F-28-65-40-30-01-02", gt.productStatusSend(0x30, 1, 2, out count), count);
            AssertCommand("1F-28-65-40-70-00-03", gt.productStatusSend(GT1P.ProductStatusItem.TouchSettingPackageName, 0, 3, out count), count);
        }

        [Fact]
        public void ProductStatusSendRefusesUnlistedEnumItem()
        {
            // The enum overload refuses MemoryCSum even though it is a member of
            // ProductStatusItem.
            AssertRefused(gt.productStatusSend(GT1P.ProductStatusItem.MemoryCSum, out count), count);
        }
    }
}
