/*
 * Reads numeric constants and typed arrays from binary streams. ConstantTable loads four arrays
 * (ints, longs, floats and doubles) from an embedded resource named by qeq when Instance is first
 * accessed. ReadArray separately rebuilds a single array from a self-describing byte blob. Counts
 * and lengths are stored XORed with fixed masks, and the table arrays are filled from their last
 * index down.
 */
using System;
using System.IO;
using System.Reflection;

namespace a
{
    internal sealed partial class abx
    {
        private sealed class ConstantTable
        {
            /// <summary>
            /// Declared before Instance so it is already assigned when the constructor runs.
            /// </summary>
            private static readonly ResourceNameProvider resourceName = qeq;

            public static readonly ConstantTable Instance = new ConstantTable();

            /// <summary>
            /// Each of these stays null when its unmasked count is zero or negative, and the abx
            /// accessors then throw NullReferenceException.
            /// </summary>
            internal int[] Ints;
            internal long[] Longs;
            internal float[] Singles;
            internal double[] Doubles;

            private ConstantTable()
            {
                MemoryStream stream = ace.yey(typeof(ConstantTable).GetTypeInfo().Assembly.GetManifestResourceStream(resourceName()));
                this.Load(stream);
            }

            /// <summary>
            /// The sections must appear in this order: an int count and its values, then longs,
            /// then floats, then doubles. Running out of data throws EndOfStreamException.
            /// </summary>
            private void Load(Stream stream)
            {
                var reader = new BinaryReader(stream);

                int count = reader.ReadInt32() ^ 375473690;
                if (count > 0)
                {
                    this.Ints = new int[count];
                    // The pre-decrement fills from the last slot. With a count of 3, the reads
                    // land at indexes 2, 1 and 0.
                    while ((count = count - 1) >= 0)
                        this.Ints[count] = reader.ReadInt32() ^ 432157499;
                }

                count = reader.ReadInt32() ^ 854045319;
                if (count > 0)
                {
                    this.Longs = new long[count];
                    // The mask is a positive 32-bit constant widened to long, so only the low 32
                    // bits of each value change.
                    while ((count = count - 1) >= 0)
                        this.Longs[count] = reader.ReadInt64() ^ 431897501;
                }

                count = reader.ReadInt32() ^ 2109438301;
                if (count > 0)
                {
                    // Float and double values are stored without a mask; only their counts are
                    // masked.
                    this.Singles = new float[count];
                    while ((count = count - 1) >= 0)
                        this.Singles[count] = reader.ReadSingle();
                }

                count = reader.ReadInt32() ^ 964439351;
                if (count > 0)
                {
                    this.Doubles = new double[count];
                    while ((count = count - 1) >= 0)
                        this.Doubles[count] = reader.ReadDouble();
                }
            }

            /// <summary>
            /// The blob holds a type name string, a masked length, a type code byte, then the
            /// elements. Type.GetType with throwOnError set to true throws if the name does not
            /// resolve, even for codes 1 and 2, which ignore the type.
            /// </summary>
            internal static Array ReadArray(MemoryStream stream)
            {
                var reader = new BinaryReader(stream);
                string typeName = reader.ReadString();
                int length = reader.ReadInt32() ^ 1823449135;
                byte typeCode = reader.ReadByte();
                Type elementType = Type.GetType(typeName, true);

                if (typeCode == 1)
                {
                    byte[] bytes = new byte[length];
                    // Read returns how many bytes it got. If the stream ends early, the remaining
                    // slots stay zero.
                    reader.Read(bytes, 0, length);
                    return bytes;
                }

                if (typeCode == 2)
                    return reader.ReadChars(length);

                Array array = Array.CreateInstance(elementType, new int[] { length });
                FillArray(typeCode, array, length, reader);
                return array;
            }

            /// <summary>
            /// Fills indexes 0 to count-1 in ascending order, choosing the reader method by type
            /// codes 3 through 12. Any other code throws InvalidOperationException on the first
            /// element. A count of zero reads nothing and never checks the code.
            /// </summary>
            private static void FillArray(byte typeCode, Array array, int count, BinaryReader reader)
            {
                for (int index = 0; index < count; index++)
                {
                    object value;

                    switch (typeCode)
                    {
                        case 3:
                            value = reader.ReadBoolean();
                            break;
                        case 4:
                            value = reader.ReadDouble();
                            break;
                        case 5:
                            value = reader.ReadInt16();
                            break;
                        case 6:
                            value = reader.ReadInt32();
                            break;
                        case 7:
                            value = reader.ReadInt64();
                            break;
                        case 8:
                            value = reader.ReadSByte();
                            break;
                        case 9:
                            value = reader.ReadSingle();
                            break;
                        case 10:
                            value = reader.ReadUInt16();
                            break;
                        case 11:
                            value = reader.ReadUInt32();
                            break;
                        case 12:
                            value = reader.ReadUInt64();
                            break;
                        default:
                            throw new System.InvalidOperationException();
                    }

                    // The value is boxed and stored through the non-generic Array API, since the
                    // element type is known only at run time.
                    array.SetValue(value, new int[] { index });
                }
            }
        }
    }
}
