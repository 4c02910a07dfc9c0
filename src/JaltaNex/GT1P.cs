/*
 * Builds command byte sequences for a device over a set of fixed byte prefixes. Each method fills
 * a new array with prefix bytes and then argument bytes, returns it, and reports its length
 * through byteCount. When an input is rejected, the method instead returns null and sets byteCount
 * to 0. The methods read no fields and send nothing, so they can be called in any order. Most
 * commands use one of three prefixes: 0x1F 0x4B 0x70 for touch parameters, 0x1F 0x50 for touch
 * mode and data transmission, and 0x1F 0x28 0x65 plus a function byte for memory switches, status
 * queries and package storage. Many commands have both an enum overload and an int overload that
 * build the same layout; the int form accepts any value.
 */
using System;
using System.Linq;

namespace JaltaNex
{
    public class GT1P
    {
        /// <summary>
        /// Each value is an item number that memorySwitchWrite and memorySwitchDataSend write as a
        /// single byte, cast straight from the enum, so values must stay within 0 to 255 to pass
        /// unchanged.
        /// </summary>
        public enum MemSwitch
        {
            BacklightBrightness = 5,
            I2CSlaveAdrs_HID = 46,
            I2CSlaveAdrs_Command = 47,
            UART_BitRate = 48,
            UART_Parity = 49,
            TouchSignalGain = 58,
            TouchThreshold = 59,
            TouchSensitivity = 62,
            TouchSettingPack = 63
        };
        /// <summary>
        /// Each value becomes the fourth byte after the 0x1F 0x4B 0x70 prefix. Which
        /// TouchParameterSet overload accepts an item decides how many argument bytes follow it:
        /// none, one or two.
        /// </summary>
        public enum TouchParameterSetItem
        {
            Threshold = 0x00,
            SignalGain = 0x04,
            StandardReferenceSet = 0x06,
            TouchReferenceUse = 0x07,
            TouchReferenceUsageRead = 0x08
        }
        /// <summary>
        /// Mode numbers 0x00 to 0x0A, written unchanged as the last byte of the four-byte
        /// Single_MultiTOuchMode sequence.
        /// </summary>
        public enum Single_MultiTouchModeSelection
        {
            Single = 0x00,
            Multi1 = 0x01,
            Multi2 = 0x02,
            Multi3 = 0x03,
            Multi4 = 0x04,
            Multi5 = 0x05,
            Multi6 = 0x06,
            Multi7 = 0x07,
            Multi8 = 0x08,
            Multi9 = 0x09,
            Multi10 = 0x0A
        }
        /// <summary>
        /// The values 0 and 1, written as the final byte after the 0x1F 0x50 0x20 prefix.
        /// </summary>
        public enum TouchPanelDataTransmitOnOffSelection
        {
            off = 0x00,
            on = 0x01
        }
        /// <summary>
        /// Each value is written as the item byte after 0x1F 0x28 0x65 0x40. The single-argument
        /// enum overload of productStatusSend accepts every member except MemoryCSum.
        /// </summary>
        public enum ProductStatusItem
        {
            Boot = 0x01,
            Firmware = 0x02,
            MemoryCSum = 0x20,
            ProductType = 0x30,
            DisplayPic_X = 0x40,
            DisplayPic_Y = 0x41,
            TouchSettingPackageName = 0x70,
            TouchSettingPackageID = 0x71,
            TouchGainValue_current = 0x72,
            TouchThreshold_current = 0x73
        }
        public short X;
        public short Y;
        /// <summary>
        /// タッチセッティングパッケージ数の選択
        /// </summary>
        /// <param name="Location"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchSettingPackageSelection(int Location, out int byteCount)
        {
            // Five bytes: four fixed prefix bytes, then Location. The cast keeps only the low 8
            // bits, so in the default unchecked context 257 is sent as 01.
            byteCount = 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //ESCコマンド
            data[cnt++] = 0x4B;         //ESCコマンド
            data[cnt++] = 0x70;         //ESCコマンド
            data[cnt++] = 0x10;         //ESCコマンド
            data[cnt++] = (byte)Location;         //Location
            return data;
        }

        /// <summary>
        /// シングルタッチ/マルチタッチ モード切替
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] Single_MultiTOuchMode(Single_MultiTouchModeSelection mode, out int byteCount)
        {
            // Four bytes: the prefix 0x1F 0x50, the sub-command 0x01, then the mode value. For
            // example, Multi3 yields 1F 50 01 03.
            byteCount = 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;
            data[cnt++] = 0x50;
            data[cnt++] = 0x01;
            data[cnt++] = (byte)mode;
            return data;
        }

        /// <summary>
        /// シングルタッチ/マルチタッチ モード切替
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] Single_MultiTOuchMode(int mode, out int byteCount)
        {
            // Writes the same four bytes as the enum overload but accepts any int. Nothing checks
            // the value against the enum range, and only the low byte of mode is kept.
            byteCount = 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;
            data[cnt++] = 0x50;
            data[cnt++] = 0x01;
            data[cnt++] = (byte)mode;
            return data;
        }

        /// <summary>
        /// タッチパネルデータ転送を開始/停止
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] Single_MultiTOuchMode(TouchPanelDataTransmitOnOffSelection mode, out int byteCount)
        {
            // This overload shares its name with the mode overloads, but its sub-command byte is
            // 0x20 rather than 0x01, so it emits exactly the bytes of TouchPanelDataTransmitOnOff.
            // Overload resolution on the argument type selects it.
            byteCount = 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;//ESC                                                
            data[cnt++] = 0x50;          //ESC                                    
            data[cnt++] = 0x20;         //ESC                                     
            data[cnt++] = (byte)mode;         //ON                        
            return data;
        }

        /// <summary>
        /// タッチセッティングパラメータ設定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchParameterSet(TouchParameterSetItem a, out int byteCount)
        {
            // The cases list every TouchParameterSetItem member. The null path is therefore
            // reached only by a value cast into the enum from outside its defined set, such as
            // (TouchParameterSetItem)5.
            switch (a)
            {
                case TouchParameterSetItem.Threshold:
                case TouchParameterSetItem.SignalGain:
                case TouchParameterSetItem.StandardReferenceSet:
                case TouchParameterSetItem.TouchReferenceUse:
                case TouchParameterSetItem.TouchReferenceUsageRead:
                    {
                        // The four-byte form carries no argument: the prefix 0x1F 0x4B 0x70, then
                        // the item. For example, Threshold gives 1F 4B 70 00.
                        byteCount = 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;
                        data[cnt++] = 0x1F;///ESCコマンド                                   
                        data[cnt++] = 0x4B;///ESCコマンド                                 
                        data[cnt++] = 0x70;///ESCコマンド                                    
                        data[cnt++] = (byte)a;///Item
                        return data;
                    }
                default:
                    {
                        // A null array with byteCount 0 signals a rejected item, so callers must
                        // check for null before using the result.
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// タッチセッティングパラメータ設定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchParameterSet(TouchParameterSetItem a, int b, out int byteCount)
        {
            // Only items that take exactly one argument byte are accepted here.
            // StandardReferenceSet and TouchReferenceUsageRead fall through to the null path.
            switch (a)
            {
                case TouchParameterSetItem.Threshold:
                case TouchParameterSetItem.SignalGain:
                case TouchParameterSetItem.TouchReferenceUse:
                    {
                        // Five bytes: the prefix, the item, then b. For example, SignalGain with b
                        // = 20 gives 1F 4B 70 04 14. A b above 255 keeps only its low byte.
                        byteCount = 1 + 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;
                        data[cnt++] = 0x1F;///UART ESCコマンド                                  
                        data[cnt++] = 0x4B;///UART ESCコマンド                                 
                        data[cnt++] = 0x70;///ESCコマンド                                 
                        data[cnt++] = (byte)a;///Item StandardReferenceSet                                   
                        data[cnt++] = (byte)b;///測定値Data                                    
                        return data;
                    }

                default:
                    {
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// タッチセッティングパラメータ設定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchParameterSet(TouchParameterSetItem a, int b, int c, out int byteCount)
        {
            // Only StandardReferenceSet takes two argument bytes, so every other item returns null
            // from this overload.
            switch (a)
            {
                case TouchParameterSetItem.StandardReferenceSet:
                    {
                        // Six bytes: the prefix, item 0x06, then b and then c in that order. For
                        // example, b = 1 and c = 50 give 1F 4B 70 06 01 32.
                        byteCount = 1 + 1 + 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;
                        data[cnt++] = 0x1F;///UART ESCコマンド                                    
                        data[cnt++] = 0x4B;///UART ESCコマンド                                  
                        data[cnt++] = 0x70;///ESCコマンド                                
                        data[cnt++] = (byte)a;///Item StandardReferenceSet                                  
                        data[cnt++] = (byte)b;///RESET/SET                                  
                        data[cnt++] = (byte)c;///Data                                   
                        return data;
                    }

                default:
                    {
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// タッチセッティングパラメータ読み出し
        /// </summary>
        /// <param name="a"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchParameterSet(int a, out int byteCount)
        {
            // The int is compared against the enum's underlying values, so only 8
            // (TouchReferenceUsageRead) is accepted. Other defined item numbers, such as 0, return
            // null here.
            switch (a)
            {
                case (int)TouchParameterSetItem.TouchReferenceUsageRead:
                    {
                        byteCount = 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;
                        data[cnt++] = 0x1F;///UART ESCコマンド                               
                        data[cnt++] = 0x4B;///UART ESCコマンド                              
                        data[cnt++] = 0x70;///ESCコマンド                             
                        data[cnt++] = (byte)a;///Item StandardReferenceSet                                    
                        return data;
                    }
                default:
                    {
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// タッチセッティングパラメータ読み出し
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchParameterSet(int a, int b, out int byteCount)
        {
            // Accepts only 0, 4 and 7, the same items as the one-argument enum overload. For
            // example, a = 6 returns null.
            switch (a)
            {
                case (int)TouchParameterSetItem.Threshold:
                case (int)TouchParameterSetItem.SignalGain:
                case (int)TouchParameterSetItem.TouchReferenceUse:
                    {
                        byteCount = 1 + 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;
                        data[cnt++] = 0x1F;///UART ESCコマンド                                    
                        data[cnt++] = 0x4B;///UART ESCコマンド                                 
                        data[cnt++] = 0x70;///ESCコマンド                                 
                        data[cnt++] = (byte)a;///Item StandardReferenceSet                                 
                        data[cnt++] = (byte)b;///測定値Data                                    
                        return data;
                    }
                default:
                    {
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// タッチセッティングパラメータ読み出し
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchParameterSet(int a, int b, int c, out int byteCount)
        {
            // Accepts only 6 and produces the same six bytes as the enum overload that takes two
            // arguments.
            switch (a)
            {
                case (int)TouchParameterSetItem.StandardReferenceSet:
                    {
                        byteCount = 1 + 1 + 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;
                        data[cnt++] = 0x1F;///UART ESCコマンド                                  
                        data[cnt++] = 0x4B;///UART ESCコマンド                                 
                        data[cnt++] = 0x70;///ESCコマンド                             
                        data[cnt++] = (byte)a;///Item StandardReferenceSet                                   
                        data[cnt++] = (byte)b;///RESET/SET                                 
                        data[cnt++] = (byte)c;///Data                                   
                        return data;
                    }
                default:
                    {
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// タッチパネルデータ転送を開始/停止
        /// </summary>
        /// <param name="m"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchPanelDataTransmitOnOff(TouchPanelDataTransmitOnOffSelection m, out int byteCount)
        {
            // Four bytes ending in the on/off value. For example, on gives 1F 50 20 01.
            byteCount = 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //ESCコマンド                                    
            data[cnt++] = 0x50;         //ESCコマンド                                     
            data[cnt++] = 0x20;         //ESCコマンド                                     
            data[cnt++] = (byte)m;         //ON                        
            return data;
        }

        /// <summary>
        /// タッチパネルデータ転送を開始/停止
        /// </summary>
        /// <param name="m"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchPanelDataTransmitOnOff(int m, out int byteCount)
        {
            // The int overload accepts any value and writes its low byte, so 2 is sent as 02 even
            // though the enum defines only 0 and 1.
            byteCount = 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //ESCコマンド                                    
            data[cnt++] = 0x50;         //ESCコマンド                                     
            data[cnt++] = 0x20;         //ESCコマンド                                     
            data[cnt++] = (byte)m;         //ON                        
            return data;
        }

        /// <summary>
        /// バックライト輝度設定
        /// </summary>
        /// <param name="brightness"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] BacklightBrightnessSetting(int brightness, out int byteCount)
        {
            // Three bytes with no sub-command byte: two prefix bytes, then the brightness level.
            byteCount = 1 + 1 + 1;
            // Clamping before the cast keeps the level within 0 to 255. So -5 sends 0 and 300
            // sends 255, instead of 300 wrapping to 44 as a plain byte cast would.
            if (brightness < 0) { brightness = 0; }
            if (brightness > 255) { brightness = 255; }
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //ESCコマンド

            data[cnt++] = 0x58;         //ESCコマンド
            data[cnt++] = (byte)brightness;///バックライト輝度値                       
            return data;
        }

        /// <summary>
        /// イニシャライズ
        /// </summary>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] Initialize(out int byteCount)
        {
            // Only two bytes, 1B 40. This is the only method here whose first byte is not 0x1F.
            byteCount = 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1B;       //ESCコマンド
            data[cnt++] = 0x40;       //ESCコマンド
            return data;
        }
        /// <summary>
        /// メモリスイッチ設定[1byte]
        /// </summary>
        /// <param name="memSwN"></param>
        /// <param name="memSwData"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchWrite(MemSwitch memSwN, int memSwData, out int byteCount)
        {
            // Six bytes: three prefix bytes, function byte 0x03, the item number, then one data
            // byte. For example, BacklightBrightness with data 128 gives 1F 28 65 03 05 80.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;

            data[cnt++] = 0x1F;         //ESCコマンド
            data[cnt++] = 0x28;         //ESCコマンド
            data[cnt++] = 0x65;         //ESCコマンド
            data[cnt++] = 0x03;         //関数引数
            data[cnt++] = (byte)memSwN;  //Item No.            
            data[cnt++] = (byte)memSwData;//[Byte1] 
            return data;
        }

        /// <summary>
        /// メモリスイッチ設定[1byte] 
        /// </summary>
        /// <param name="memSwN"></param>
        /// <param name="memSwData"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchWrite(int memSwN, int memSwData, out int byteCount)
        {
            // This int overload has no check against MemSwitch, and both the item and the data are
            // cut to their low byte.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;

            data[cnt++] = 0x1F;         //ESCコマンド
            data[cnt++] = 0x28;         //ESCコマンド
            data[cnt++] = 0x65;         //ESCコマンド
            data[cnt++] = 0x03;         //関数引数
            data[cnt++] = (byte)memSwN;  //Item No.            
            data[cnt++] = (byte)memSwData;//[Byte1] 
            return data;
        }

        /// <summary>
        /// タッチセッティングパッケージデータをデータベースに格納する：ヘッダー
        /// </summary>
        /// <param name="a"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchSettingPackageDataStoreHeader(int a, out int byteCount)
        {
            // Five bytes: function byte 0x1C under the shared 0x1F 0x28 0x65 prefix, then the low
            // byte of a.
            byteCount = 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //UART ESCコマンド                                   
            data[cnt++] = 0x28;         //UART ESCコマンド                                 
            data[cnt++] = 0x65;         //ESCコマンド                              
            data[cnt++] = 0x1C;         //ESCコマンド                              
            data[cnt++] = (byte)a;
            return data;
        }

        /// <summary>
        /// タッチセッティングパッケージデータをデータベースに格納する：拡張ヘッダー
        /// </summary>
        /// <param name="a"></param>
        /// <param name="length"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] TouchSettingPackageDataStoreExtendedHeader(int a, int length, out int byteCount)
        {
            // Seven bytes: function byte 0x1D, then a, then length as two bytes with the low byte
            // first.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;

            data[cnt++] = 0x1F;         //UART ESCコマンド                                    
            data[cnt++] = 0x28;         //UART ESCコマンド                                
            data[cnt++] = 0x65;         //ESCコマンド                            
            data[cnt++] = 0x1D;         //ESCコマンド                                
            data[cnt++] = (byte)a;         //Status Area ID                      
            // The length is split little-endian and only its low 16 bits are kept. For example,
            // 300 (0x012C) becomes 2C then 01, and 70000 (0x11170) keeps 0x1170, sent as 70 then
            // 11.
            data[cnt++] = (byte)(length & 0x00ff);    //length [L]
            data[cnt++] = (byte)((length & 0xff00) >> 8);//length [H]
            return data;
        }

        /// <summary>
        /// メモリスイッチ設定[配列指定]
        /// </summary>
        /// <param name="memdata"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchWrite(int[] memdata, out int byteCount)
        {
            // memdata is read as item/data pairs. Enumerable.Count throws ArgumentNullException if
            // the array is null.
            int count = memdata.Count();

            // Fewer than two values cannot form a pair, so an empty or one-element array returns
            // null with byteCount 0.
            if (count <= 1) { byteCount = 0; return null; }

            // An odd count would leave an item without its data byte, so it is rejected the same
            // way. For example, three values return null.
            if ((count % 2) == 1) { byteCount = 0; return null; }

            // A single pair uses the same six-byte form as memorySwitchWrite(int, int, ...), so
            // {5, 128} gives 1F 28 65 03 05 80.
            if (count == 2)
            {
                byteCount = 1 + 1 + 1 + 1 + 1 + 1;
                byte[] data = new byte[byteCount];
                int cnt = 0;

                data[cnt++] = 0x1F;         //ESCコマンド
                data[cnt++] = 0x28;         //ESCコマンド
                data[cnt++] = 0x65;         //ESCコマンド
                data[cnt++] = 0x03;         //関数引数
                data[cnt++] = (byte)memdata[0];            //Item No. ages(3)
                data[cnt++] = (byte)memdata[1];            //Data xxxxxxxx
                return data;
            }

            // Two or more pairs need six header bytes plus one byte per value. For example, four
            // values (two pairs) give 10 bytes.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1 + (count);
            byte[] data2 = new byte[byteCount];
            int cnt2 = 0;
            data2[cnt2++] = 0x1F;         //ESCコマンド
            data2[cnt2++] = 0x28;         //ESCコマンド
            data2[cnt2++] = 0x65;         //ESCコマンド
            data2[cnt2++] = 0x03;         //関数引数
            // 0xFF in the item position introduces the list form, and the pair count follows it.
            data2[cnt2++] = 0xFF;         //関数引数
            // The pair count is count / 2. For example, {5, 128, 58, 10} writes 02, and the pairs
            // follow as 05 80 3A 0A.
            data2[cnt2++] = (byte)(count / 2);         //引数数
            // Stepping i by 2 keeps items at even indexes and data at odd ones. The even-count
            // check above guarantees that i + 1 stays in range.
            for (int i = 0; i < count; i += 2)
            {
                data2[cnt2++] = (byte)memdata[i];            //Item No. ages(3)
                data2[cnt2++] = (byte)memdata[i + 1];            //Data xxxxxxxx
            }
            return data2;
        }

        /// <summary>
        /// メモリスイッチ設定データの送信[1byte]
        /// </summary>
        /// <param name="memSwN"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchDataSend(int memSwN, out int byteCount)
        {
            // Five bytes: function byte 0x04, then one item number. For example, item 58 gives 1F
            // 28 65 04 3A.
            byteCount = 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x04;         //エスケープコード
            data[cnt++] = (byte)memSwN;         //項目No.
            return data;
        }

        /// <summary>
        /// メモリスイッチ設定データの送信[配列指定]
        /// </summary>
        /// <param name="memSwN"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchDataSend(int[] memSwN, out int byteCount)
        {
            // An empty array returns null. A single element still takes the list form below and
            // gives seven bytes, 1F 28 65 04 FF 01 and then the item, unlike the five-byte
            // single-item overload.
            if (memSwN.Count() == 0) { byteCount = 0; return null; }
            // Six header bytes plus one byte per item, so three items give 9 bytes.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1 + memSwN.Count();
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x04;         //エスケープコード
            data[cnt++] = 0xFF;         //エスケープコード
            data[cnt++] = (byte)memSwN.Count();  //項目数
            // Items are copied in the order given, and duplicates are not removed.
            foreach (int item in memSwN)
            {
                data[cnt++] = (byte)item;  //項目No.
            }
            return data;
        }

        /// <summary>
        /// メモリスイッチ設定データの送信[1byte]
        /// </summary>
        /// <param name="memSwN"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchDataSend(MemSwitch memSwN, out int byteCount)
        {
            // The enum version of the single-item request writes the same five bytes as the int
            // overload.
            byteCount = 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x04;         //エスケープコード
            data[cnt++] = (byte)memSwN;         //項目No.
            return data;
        }
        /// <summary>
        /// メモリスイッチ設定データの送信[配列指定]
        /// </summary>
        /// <param name="memSwN"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] memorySwitchDataSend(MemSwitch[] memSwN, out int byteCount)
        {
            // As in the int array version, an empty array returns null and byteCount is 0.
            if (memSwN.Count() == 0) { byteCount = 0; return null; }

            byteCount = 1 + 1 + 1 + 1 + 1 + 1 + memSwN.Count();
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x04;         //エスケープコード
            data[cnt++] = 0xFF;         //エスケープコード

            data[cnt++] = (byte)memSwN.Count();  //項目数
            // Each member is written as its underlying value. For example, {TouchThreshold,
            // TouchSensitivity} writes 3B 3E after the count byte 02.
            foreach (MemSwitch item in memSwN)
            {
                data[cnt++] = (byte)item; //項目No.
            }
            return data;
        }

        /// <summary>
        /// 商品状態の送信[1byte]
        /// </summary>
        /// <param name="item"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] productStatusSend(ProductStatusItem item, out int byteCount)
        {
            // MemoryCSum (0x20) is not listed, so this overload sends it to the default case and
            // returns null. The int overload and both page overloads have no such filter and do
            // send 0x20.
            switch (item)
            {
                case ProductStatusItem.Boot:
                case ProductStatusItem.Firmware:
                case ProductStatusItem.ProductType:
                case ProductStatusItem.DisplayPic_X:
                case ProductStatusItem.DisplayPic_Y:
                case ProductStatusItem.TouchSettingPackageName:
                case ProductStatusItem.TouchSettingPackageID:
                case ProductStatusItem.TouchGainValue_current:
                case ProductStatusItem.TouchThreshold_current:
                    {
                        // Five bytes: function byte 0x40, then the item. For example, Firmware
                        // gives 1F 28 65 40 02.
                        byteCount = 1 + 1 + 1 + 1 + 1;
                        byte[] data = new byte[byteCount];
                        int cnt = 0;

                        data[cnt++] = 0x1F;         //エスケープコード
                        data[cnt++] = 0x28;         //エスケープコード
                        data[cnt++] = 0x65;         //エスケープコード
                        data[cnt++] = 0x40;         //エスケープコード
                        data[cnt++] = (byte)item;         //項目No.
                        return data;
                    }
                default:
                    {
                        byteCount = 0;
                        return null;
                    }
            }
        }

        /// <summary>
        /// 商品状態の送信[1byte]
        /// </summary>
        /// <param name="item"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] productStatusSend(int item, out int byteCount)
        {
            // There is no item check here; any int is accepted and only its low byte is written.
            byteCount = 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;
            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x40;         //エスケープコード
            data[cnt++] = (byte)item;         //項目No.
            return data;
        }

        /// <summary>
        /// 商品状態の送信[1byte]
        /// </summary>
        /// <param name="item"></param>
        /// <param name="startPage"></param>
        /// <param name="numberOdPage"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] productStatusSend(int item, int startPage, int numberOdPage, out int byteCount)
        {
            // Seven bytes: the item followed by startPage and numberOdPage, each cut to one byte.
            // For example, item 0x20, start 0 and 4 pages give 1F 28 65 40 20 00 04.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;

            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x40;         //エスケープコード
            data[cnt++] = (byte)item;         //項目No.
            data[cnt++] = (byte)startPage;         //項目No.
            data[cnt++] = (byte)numberOdPage;         //項目No.
            return data;
        }

        /// <summary>
        /// 商品状態の送信[1byte]
        /// </summary>
        /// <param name="item"></param>
        /// <param name="startPage"></param>
        /// <param name="numberOdPage"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public byte[] productStatusSend(ProductStatusItem item, int startPage, int numberOdPage, out int byteCount)
        {
            // The enum form of the paged request has no filtering switch, so unlike the
            // single-argument enum overload it accepts MemoryCSum.
            byteCount = 1 + 1 + 1 + 1 + 1 + 1 + 1;
            byte[] data = new byte[byteCount];
            int cnt = 0;

            data[cnt++] = 0x1F;         //エスケープコード
            data[cnt++] = 0x28;         //エスケープコード
            data[cnt++] = 0x65;         //エスケープコード
            data[cnt++] = 0x40;         //エスケープコード
            data[cnt++] = (byte)item;         //項目No.
            data[cnt++] = (byte)startPage;         //項目No.
            data[cnt++] = (byte)numberOdPage;         //項目No.
            return data;
        }
    }
}
