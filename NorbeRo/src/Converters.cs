/*
 * Converts 32-bit ints, floats and 16-bit unsigned values to and from their raw bytes, and packs a
 * float into two 16-bit registers named for MODBUS and back. Each struct lays byte fields over the
 * same memory as its Value, so writing one view and reading the other reinterprets the bytes
 * without arithmetic. Byte1 is the byte at the lowest address, so byte order follows the machine:
 * on a little-endian machine the least significant byte is in Byte1. The Converters methods copy
 * these bytes to or from an array position or separate bytes, and the register methods chain them.
 */
using System;
using System.Runtime.InteropServices;

namespace NorbeRo
{
    /// <summary>
    /// Byte1 to Byte4 share offsets 0 to 3 with Value, so on a little-endian machine 0x01020304
    /// reads as Byte1 = 0x04 and Byte4 = 0x01.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Int32toByteConverter
    {
        [FieldOffset(0)]
        public int Value;

        [FieldOffset(0)]
        public byte Byte1;
        [FieldOffset(1)]
        public byte Byte2;
        [FieldOffset(2)]
        public byte Byte3;
        [FieldOffset(3)]
        public byte Byte4;

        public Int32toByteConverter(int value)
        {
            // A struct constructor must assign every field, so the overlapping bytes are zeroed
            // first and then overwritten by Value.
            Byte1 = Byte2 = Byte3 = Byte4 = 0;
            Value = value;
        }

        public static implicit operator int(Int32toByteConverter value)
        {
            return value.Value;
        }

        public static implicit operator Int32toByteConverter(int value)
        {
            return new Int32toByteConverter(value);
        }
    }

    /// <summary>
    /// Uses the same overlay for a float's IEEE 754 bytes: on a little-endian machine 1.0f reads 00
    /// 00 80 3F from Byte1 to Byte4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Float32ToByteConverter
    {
        [FieldOffset(0)]
        public float Value;

        [FieldOffset(0)]
        public byte Byte1;
        [FieldOffset(1)]
        public byte Byte2;
        [FieldOffset(2)]
        public byte Byte3;
        [FieldOffset(3)]
        public byte Byte4;

        public Float32ToByteConverter(float value)
        {
            Byte1 = Byte2 = Byte3 = Byte4 = 0;
            Value = value;
        }

        public static implicit operator float(Float32ToByteConverter value)
        {
            return value.Value;
        }

        public static implicit operator Float32ToByteConverter(float value)
        {
            return new Float32ToByteConverter(value);
        }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct UShort16toByteConverter
    {
        [FieldOffset(0)]
        public UInt16 Value;

        [FieldOffset(0)]
        public byte Byte1;
        [FieldOffset(1)]
        public byte Byte2;

        public UShort16toByteConverter(UInt16 value)
        {
            Byte1 = Byte2 = 0;
            Value = value;
        }

        public static implicit operator UInt16(UShort16toByteConverter value)
        {
            return value.Value;
        }

        public static implicit operator UShort16toByteConverter(UInt16 value)
        {
            return new UShort16toByteConverter(value);
        }
    }

    /// <summary>
    /// Same layout as UShort16toByteConverter, and each of the two is used by its own pair of
    /// Converters methods.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct UnsignedShort16toByteConverter
    {
        [FieldOffset(0)]
        public UInt16 Value;

        [FieldOffset(0)]
        public byte Byte1;
        [FieldOffset(1)]
        public byte Byte2;

        public UnsignedShort16toByteConverter(UInt16 value)
        {
            Byte1 = Byte2 = 0;
            Value = value;
        }

        public static implicit operator UInt16(UnsignedShort16toByteConverter value)
        {
            return value.Value;
        }

        public static implicit operator UnsignedShort16toByteConverter(UInt16 value)
        {
            return new UnsignedShort16toByteConverter(value);
        }
    }

    public static class Converters
    {
        /// <summary>
        /// Writes the four bytes at arrayPos to arrayPos+3 in memory order. The array must have
        /// room for all four, because a position near the end throws after the earlier bytes have
        /// been written.
        /// </summary>
        public static void WriteIntToByteArray(Int32 intVal,
                                           ref Byte[] byteArray,
                                           Int32 arrayPos)
        {
            Int32toByteConverter converter = intVal;

            byteArray[arrayPos] = converter.Byte1;
            byteArray[arrayPos + 1] = converter.Byte2;
            byteArray[arrayPos + 2] = converter.Byte3;
            byteArray[arrayPos + 3] = converter.Byte4;
        }

        public static Int32 GetIntFromByteArray(
            ref Byte[] byteArray,
            Int32 arrayPos)
        {
            // Bytes are read back in the same order WriteIntToByteArray writes them, so the two
            // round-trip on any one machine.
            Int32toByteConverter converter = new Int32toByteConverter(0);

            converter.Byte1 = byteArray[arrayPos];
            converter.Byte2 = byteArray[arrayPos + 1];
            converter.Byte3 = byteArray[arrayPos + 2];
            converter.Byte4 = byteArray[arrayPos + 3];

            return converter.Value;
        }

        public static void WriteFloat32ToByteArray(float floatVal,
                                                   ref Byte[] byteArray,
                                                   Int32 arrayPos)
        {
            Float32ToByteConverter converter = floatVal;

            byteArray[arrayPos] = converter.Byte1;
            byteArray[arrayPos + 1] = converter.Byte2;
            byteArray[arrayPos + 2] = converter.Byte3;
            byteArray[arrayPos + 3] = converter.Byte4;
        }

        public static float GetFloatFromByteArray(
            ref Byte[] byteArray,
            Int32 arrayPos)
        {
            Float32ToByteConverter converter = new Float32ToByteConverter(0f);

            converter.Byte1 = byteArray[arrayPos];
            converter.Byte2 = byteArray[arrayPos + 1];
            converter.Byte3 = byteArray[arrayPos + 2];
            converter.Byte4 = byteArray[arrayPos + 3];

            return converter.Value;
        }

        public static float GetFloatFromBytes(byte byte1, byte byte2, byte byte3, byte byte4)
        {
            byte[] byteArray = new byte[4] { byte1, byte2, byte3, byte4 };
            return GetFloatFromByteArray(ref byteArray, 0);
        }


        public static void WriteShortToByteArray(
                                  UInt16 ushortVal,
                                  ref Byte[] byteArray,
                                  Int32 arrayPos)
        {
            UShort16toByteConverter converter = ushortVal;

            byteArray[arrayPos] = converter.Byte1;
            byteArray[arrayPos + 1] = converter.Byte2;
        }

        public static UInt16 GetShortFromByteArray(
            ref Byte[] byteArray,
            Int32 arrayPos)
        {
            UShort16toByteConverter converter = (UInt16)0;

            converter.Byte1 = byteArray[arrayPos];
            converter.Byte2 = byteArray[arrayPos + 1];

            return converter.Value;
        }

        /// <summary>
        /// firstByte gets the lowest-address byte, so 0x3F80 gives firstByte 0x80 and secondByte
        /// 0x3F on a little-endian machine.
        /// </summary>
        public static void UShortToBytes(ushort ushortVal,
                                  ref byte firstByte,
                                  ref byte secondByte)
        {
            byte[] byteArray = new byte[2];
            Converters.WriteShortToByteArray(ushortVal, ref byteArray, 0);

            firstByte = byteArray[0];
            secondByte = byteArray[1];
        }

        public static ushort BytesToUShort(byte firstByte, byte secondByte)
        {
            byte[] byteArray = new byte[2] { firstByte, secondByte };

            // Reads through the UnsignedShort16 converter while UShortToBytes writes through
            // UShort16; both lay out two bytes the same way, so the pair round-trips.
            return Converters.GetUShortFromByteArray(ref byteArray, 0);
        }

        public static void WriteUShortToByteArray(
                          UInt16 ushortVal,
                          ref Byte[] byteArray,
                          Int32 arrayPos)
        {
            UnsignedShort16toByteConverter converter = ushortVal;

            byteArray[arrayPos] = converter.Byte1;
            byteArray[arrayPos + 1] = converter.Byte2;
        }

        public static UInt16 GetUShortFromByteArray(
            ref Byte[] byteArray,
            Int32 arrayPos)
        {
            UnsignedShort16toByteConverter converter = (UInt16)0;

            converter.Byte1 = byteArray[arrayPos];
            converter.Byte2 = byteArray[arrayPos + 1];

            return converter.Value;
        }

        /// <summary>
        /// Rebuilds a float by laying out reg_one's bytes followed by reg_two's and reading the
        /// four as one float, undoing float32_to_MODBUSregisters. On a little-endian machine,
        /// reg_one 0x0000 and reg_two 0x3F80 give bytes 00 00 80 3F, which is 1.0f.
        /// </summary>
        public static float  MODBUSregisters_to_Float32(ushort reg_one, ushort reg_two)

        {
            byte firstByte = 0;
            byte secondByte = 0;
            Converters.UShortToBytes(reg_one, ref firstByte, ref secondByte);

            byte thirdByte = 0;
            byte fourthByte = 0;
            Converters.UShortToBytes(reg_two, ref thirdByte, ref fourthByte);

            return GetFloatFromBytes(firstByte, secondByte, thirdByte, fourthByte);
        }

        /// <summary>
        /// Splits the float's four memory bytes into two registers, with the first pair going into
        /// reg_one, so 1.0f gives reg_one 0x0000 and reg_two 0x3F80 on a little-endian machine.
        /// </summary>
        public static void float32_to_MODBUSregisters(float floatVal, out ushort reg_one, out ushort reg_two)

        {
            byte[] byteArray = new byte[4];
            WriteFloat32ToByteArray(floatVal, ref byteArray, 0);

            reg_one = BytesToUShort(byteArray[0], byteArray[1]);
            reg_two = BytesToUShort(byteArray[2], byteArray[3]);
        }

        public static void FillFirstTwo_UInt16_arrSlots_fromSingle32bitDoubleValue(
            ushort [] pDataArr, 
            double doubleVal)
        {
            ushort reg1 = 0;
            ushort reg2 = 0;
            // The double is narrowed to float first, so only float precision survives; 0.1, for
            // example, becomes the nearest float. pDataArr needs at least two slots.
            float32_to_MODBUSregisters((float)doubleVal, out reg1, out reg2);
            pDataArr[0] = reg1;
            pDataArr[1] = reg2;
        }
    }

}
