/*
 * Runs the structure analyzer end to end: each test writes bytes to a temporary file, loads them
 * into a CBinData, has CAnalyze.AnalyzeC lay C-like declaration text over them using a
 * CDataTypeManage, and checks the resulting fields' offsets, lengths, array sizes, colors and
 * decoded values. Errors come back as EanalyzeException, whose LineCnt counts lines from zero.
 * Further tests cover the grid's conversion between typed text and bytes, the converters' range
 * errors, and saving and reloading user data types through DataType.csv.
 */
using System;
using System.IO;
using System.Linq;
using AnalyzeBin;
using Xunit;

namespace AnalyzeBin.Tests
{
    /// <summary>
    /// Structure analysis as MainWindow joins it: a CDataTypeManage, a CBinData loaded from a file,
    /// CAnalyze.AnalyzeC, then the fields' offsets and values.
    /// </summary>
    public class CAnalyzeTests : IDisposable
    {
        private readonly string _File = Path.GetTempFileName();
        /// <summary>
        /// Deleted before and after each test, so a type saved by one test never reaches the
        /// default types of another.
        /// </summary>
        private readonly string _DataTypeFile = AppContext.BaseDirectory + "DataType.csv";

        public CAnalyzeTests()
        {
            File.Delete(_DataTypeFile);
        }

        public void Dispose()
        {
            File.Delete(_File);
            File.Delete(_DataTypeFile);
        }

        /// <summary>
        /// The bytes as the file, loaded as Menu_OPEN_Click loads it; by default 0, 1, 2, ...
        /// </summary>
        private CBinData Load(int count, long virtualAddress = 0, byte[] bytes = null)
        {
            // When bytes are given, count is ignored; by default each byte equals its offset,
            // which the expected values below rely on.
            File.WriteAllBytes(_File, bytes ?? Enumerable.Range(0, count).Select(i => (byte)i).ToArray());
            CBinData binData = new CBinData();
            long lineMax = 0;
            int colMax = 0;
            // Offset 0 and size 0 load the whole file, and the virtual address becomes
            // binData.VirtualAddress.
            Assert.True(binData.LoadFile(_File, ref lineMax, ref colMax, 0, 0, virtualAddress));
            return binData;
        }

        private static CAnalyze Analyze(string text, CBinData binData, EN_ALIGNMENT alignment = EN_ALIGNMENT.EN_NONE,
            EN_ENDIAN endian = EN_ENDIAN.ENDIAN_LITTLE, CDataTypeManage manage = null)
        {
            CAnalyze ana = new CAnalyze((int)alignment);
            // The loaded data's virtual address is passed as the base address that JMP targets are
            // measured from.
            Assert.True(ana.AnalyzeC(text, binData, (ulong)binData.VirtualAddress, manage ?? new CDataTypeManage(), endian));
            return ana;
        }

        private static string Value(CStructData field, EN_ENDIAN endian = EN_ENDIAN.ENDIAN_LITTLE)
        {
            return field.DataType.GetStringFromBytes(field.BinaryValue, endian);
        }

        [Fact]
        public void Analyze_NestedStructWithArraysAndDefine_GivesOffsetsLengthsAndValues()
        {
            CBinData binData = Load(32);
            CAnalyze ana = Analyze(
                "#define N 2\r\n" +
                "struct {\r\n" +
                "    WORD a;\r\n" +
                "    BYTE b[N];\r\n" +
                "    struct {\r\n" +
                "        BYTE c;\r\n" +
                "        WORD d;\r\n" +
                "    } inner[2];\r\n" +
                "} top;\r\n" +
                "DWORD after;", binData);

            Assert.Equal(2, ana.ListC.Count);
            CStructData top = ana.ListC[0];
            // WORD (2) + BYTE[2] (2) + two 3-byte inner structs (6) = 10 bytes with no padding;
            // EndIdx 9 is the last byte, inclusive.
            Assert.Equal(("top", 0L, 9L, 10L), (top.Name, top.StartIdx, top.EndIdx, top.Length));
            CStructData a = top.Data[0], b = top.Data[1], inner = top.Data[2];
            Assert.Equal((0L, 2L, 1L), (a.StartIdx, a.Length, a.Arry_size));
            // Bytes 0 and 1 read little-endian give 0x0100 = 256.
            Assert.Equal("256", Value(a));
            Assert.Equal((2L, 2L, 3L), (b.StartIdx, b.Arry_size, b.EndIdx));
            // Length is one element's size (BYTE + WORD = 3), while EndIdx covers both elements: 4
            // + 2 × 3 − 1 = 9.
            Assert.Equal((4L, 3L, 2L, 9L), (inner.StartIdx, inner.Length, inner.Arry_size, inner.EndIdx));
            // An array of structs lists its first element's members: c at 4, d right after at 5.
            Assert.Equal((4L, 5L), (inner.Data[0].StartIdx, inner.Data[1].StartIdx));
            // d reads bytes 5 and 6: 0x0605 = 1541.
            Assert.Equal("1541", Value(inner.Data[1]));
            // the name's line, column and display width, as the struct text box underlines it
            Assert.Equal((2L, 9L, 1L), (a.LineCnt, a.ColCnt, a.ColSize));
            // after starts right after top and reads bytes 10..13: 0x0D0C0B0A = 218893066.
            Assert.Equal((10L, "218893066"), (ana.ListC[1].StartIdx, Value(ana.ListC[1])));
        }

        [Fact]
        public void Analyze_Union_SharesOffsetAndTakesLongestMember()
        {
            CBinData binData = Load(16);
            CAnalyze ana = Analyze("union {\n  DWORD x;\n  WORD y[3];\n} u;\nBYTE next;", binData);

            CStructData u = ana.ListC[0];
            // WORD[3] (6 bytes) outlasts DWORD (4), so the union spans offsets 0..5.
            Assert.Equal((6L, 5L), (u.Length, u.EndIdx));
            Assert.All(u.Data, m => Assert.Equal(0L, m.StartIdx));
            Assert.Equal(u.Data[0].Color, u.Data[1].Color);
            Assert.Equal(6L, ana.ListC[1].StartIdx);
            // Union members share one color, and the next field takes the next one.
            Assert.NotEqual(u.Data[0].Color, ana.ListC[1].Color);
        }

        [Fact]
        public void Analyze_X86_PadsMembersAndRejectsAnEmptyStruct()
        {
            CBinData binData = Load(16);
            CAnalyze ana = Analyze("struct {\n  BYTE a;\n  DWORD b;\n  BYTE c;\n} s;\nBYTE next;", binData, EN_ALIGNMENT.EN_X86);

            CStructData s = ana.ListC[0];
            // b is aligned up to offset 4, c follows at 8, and the struct is padded to 12.
            Assert.Equal((4L, 8L), (s.Data[1].StartIdx, s.Data[2].StartIdx));
            Assert.Equal((12L, 11L), (s.Length, s.EndIdx));
            // b reads bytes 4..7: 0x07060504 = 117835012.
            Assert.Equal("117835012", Value(s.Data[1]));
            Assert.Equal(12L, ana.ListC[1].StartIdx);

            // A union is as long as its longest member in bytes, here the array.
            CAnalyze union = Analyze("union {\n  DWORD x;\n  BYTE b[8];\n} u;\nBYTE next;", binData, EN_ALIGNMENT.EN_X86);
            Assert.Equal((8L, 8L), (union.ListC[0].Length, union.ListC[1].StartIdx));

            // The empty struct opens on the second line: LineCnt is zero-based (1) while the
            // message shows the one-based number (2).
            EanalyzeException ex = Assert.Throws<EanalyzeException>(() => Analyze("BYTE x;\nstruct {\n} e;", binData, EN_ALIGNMENT.EN_X86));
            Assert.Equal(1L, ex.LineCnt);
            Assert.Equal(string.Format(AnalyzeBin.Properties.Resources.MSG_ERR_26, 2), ex.Message);
        }

        [Fact]
        public void Analyze_Jmp_PlacesTheNextFieldAtTheVirtualAddress()
        {
            CBinData binData = Load(32, 0x1000);
            // With the data at virtual address 0x1000, JMP 0x1010 moves the next field to offset
            // 0x10.
            CAnalyze ana = Analyze("BYTE a;\nJMP 0x1010\nWORD w;", binData);

            Assert.False(ana.ListC[1].IsDrawMarker);
            Assert.Equal(16L, ana.ListC[2].StartIdx);
            // w reads bytes 16 and 17: 0x1110 = 4368.
            Assert.Equal("4368", Value(ana.ListC[2]));
            // 0x10 lies below the base 0x1000, so the jump is rejected.
            Assert.Throws<EanalyzeException>(() => Analyze("JMP 0x10", binData));
        }

        [Fact]
        public void Analyze_IndexExpression_ReadsAnotherFieldsValue()
        {
            CBinData binData = Load(32);
            // Two 2-byte elements: a[1].b is at offset 3 and holds 3, so arr has 3 + 1 = 4 bytes
            // and starts after a, at 4.
            CAnalyze ana = Analyze("struct {\n  BYTE x;\n  BYTE b;\n} a[2];\nBYTE arr[a[1].b + 1];", binData);

            // a[1].b is the byte at offset 3, which holds 3
            Assert.Equal((4L, 4L), (ana.ListC[1].Arry_size, ana.ListC[1].StartIdx));

            EanalyzeException ex = Assert.Throws<EanalyzeException>(() => Analyze("BYTE x;\nBYTE arr[zz];", binData));
            Assert.Equal(1L, ex.LineCnt);
        }

        [Fact]
        public void Analyze_Comments_AreSkipped()
        {
            CBinData binData = Load(16);
            CAnalyze ana = Analyze("/* header\n  WORD no; */\nBYTE a; // trailing\n// WORD skipped;\nBYTE /* inline */ b;", binData);

            Assert.Equal(new[] { "a", "b" }, ana.ListC.Select(f => f.Name));
            Assert.Equal((1L, 4L), (ana.ListC[1].StartIdx, ana.ListC[1].LineCnt));

            EanalyzeException ex = Assert.Throws<EanalyzeException>(() => Analyze("BYTE a;\nBYTE b; */", binData));
            Assert.Equal(1L, ex.LineCnt);
        }

        [Fact]
        public void Analyze_Errors_ReportTheirLine()
        {
            CBinData binData = Load(16);

            EanalyzeException unknown = Assert.Throws<EanalyzeException>(() => Analyze("BYTE a;\n\n  FOO x;", binData));
            Assert.Equal((2L, 2), (unknown.LineCnt, unknown.ColumnCnt));
            Assert.Contains("FOO", unknown.Message);

            // An array size of zero is rejected.
            EanalyzeException size = Assert.Throws<EanalyzeException>(() => Analyze("BYTE a;\nBYTE b[0];", binData));
            Assert.Equal(1L, size.LineCnt);
        }

        [Fact]
        public void Analyze_BigEndian_ReadsValuesMostSignificantByteFirst()
        {
            CBinData binData = Load(16);
            CAnalyze ana = Analyze("BYTE a;\nWORD w;\nDWORD d;", binData, endian: EN_ENDIAN.ENDIAN_BIG);

            // Big-endian WORD bytes 1, 2 give 0x0102 = 258; DWORD bytes 3..6 give 0x03040506 =
            // 50595078.
            Assert.Equal("258", Value(ana.ListC[1], EN_ENDIAN.ENDIAN_BIG));
            Assert.Equal("50595078", Value(ana.ListC[2], EN_ENDIAN.ENDIAN_BIG));
        }

        /// <summary>
        /// The grid's Hex and Dec cells: CInformationData turns the text into bytes of the row's
        /// type and endian, and MainWindow writes them into the binary with SetBinaryArray.
        /// </summary>
        [Fact]
        public void GridEdit_WritesTheTypedValueIntoTheBinary()
        {
            CBinData binData = Load(16);
            CStructData w = Analyze("BYTE a;\nWORD w;", binData, endian: EN_ENDIAN.ENDIAN_BIG).ListC[1];
            CInformationData row = new CInformationData(w.LineCnt)
            {
                DataType = w.DataType, Endian = EN_ENDIAN.ENDIAN_BIG, Offset = w.StartIdx, Size = w.Length,
            };
            // Setting the raw bytes fills both the decimal and the hex cell.
            row.Value = w.BinaryValue;
            Assert.Equal("258", row.ValueStr);
            Assert.Equal("0102", row.ValueHex);

            row.ValueHex = "1234";
            long lineMax = 0;
            int colMax = 0;
            // true overwrites in place at the row's offset 1, so bytes 1 and 2 change and the
            // length stays.
            binData.SetBinaryArray(row.Value, row.Offset, ref lineMax, ref colMax, true);
            Assert.Equal(new byte[] { 0x12, 0x34 }, binData.GetBinaryValue(1, 2));
            Assert.Equal("1234", row.ValueHex);
            // 0x1234 = 4660.
            Assert.Equal("4660", row.ValueStr);

            // Little endian: the Hex cell shows the number too, and typed hex reads back unchanged.
            CStructData d = Analyze("BYTE a;\nWORD w;\nDWORD d;", binData).ListC[2];
            CInformationData little = new CInformationData(d.LineCnt)
            {
                DataType = d.DataType, Endian = EN_ENDIAN.ENDIAN_LITTLE, Offset = d.StartIdx, Size = d.Length,
            };
            little.Value = d.BinaryValue;
            // Bytes 03 04 05 06 read little-endian show as the number 0x06050403, not in storage
            // order.
            Assert.Equal("06050403", little.ValueHex);
            little.ValueHex = "e8030001";
            Assert.Equal("e8030001", little.ValueHex);
            // 0xE8030001 = 3892510721, stored little-endian as 01 00 03 E8.
            Assert.Equal("3892510721", little.ValueStr);
            Assert.Equal(new byte[] { 0x01, 0x00, 0x03, 0xe8 }, little.Value);

            // 65535 is FF FF in either byte order, so the little-endian reread matches.
            binData.SetBinaryArray(w.DataType.GetBytesFromDecString("65535", EN_ENDIAN.ENDIAN_BIG), 1, ref lineMax, ref colMax, true);
            Assert.Equal("65535", Value(Analyze("BYTE a;\nWORD w;", binData).ListC[1]));
        }

        [Fact]
        public void Converters_TextToBytesByTypeAndEndian_WithRangeErrors()
        {
            CDataTypeManage manage = new CDataTypeManage();
            CDataType dword = manage.GetDataType("dword");

            // Hex text is read as a number and stored in the requested byte order.
            Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12 }, dword.GetBytesFromHexString("12345678", EN_ENDIAN.ENDIAN_LITTLE));
            // 305419896 is 0x12345678.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, dword.GetBytesFromDecString("305419896", EN_ENDIAN.ENDIAN_BIG));
            // A signed one-byte -1 becomes 0xFF.
            Assert.Equal(new byte[] { 0xFF }, manage.GetDataType("CHAR").GetBytesFromDecString("-1", EN_ENDIAN.ENDIAN_LITTLE));

            // 70000 exceeds a WORD, and the message names the upper bound 65535.
            Exception range = Assert.ThrowsAny<Exception>(() => manage.GetDataType("WORD").GetBytesFromDecString("70000", EN_ENDIAN.ENDIAN_LITTLE));
            Assert.Contains("65535", range.Message);
            // Hex input is refused for floating-point types.
            Exception hexFloat = Assert.ThrowsAny<Exception>(() => manage.GetDataType("FLOAT").GetBytesFromHexString("1", EN_ENDIAN.ENDIAN_LITTLE));
            Assert.Equal(AnalyzeBin.Properties.Resources.MSG_ERR_23, hexFloat.Message);

            CDataType structType = manage.GetDataType("STRUCT");
            // A struct has no value of its own to show.
            Assert.Null(structType.GetStringFromBytes(new byte[] { 1 }, EN_ENDIAN.ENDIAN_LITTLE));
            Assert.False(structType.IsInputHex());
            Assert.False(structType.IsData());
            Assert.True(structType.IsAddr());
            Assert.False(manage.GetDataType("JMP").IsAddr());
        }

        /// <summary>
        /// The data-type dialog: OK hands the edited list to SetDataType, exit writes DataType.csv,
        /// the next start reads it, and Init restores the defaults.
        /// </summary>
        [Fact]
        public void DataTypes_EditedSavedReloadedAndReset()
        {
            CDataTypeManage manage = new CDataTypeManage();
            var inputType = manage.GetInputTypeCollection();
            // A two-byte signed integer type under a new name.
            inputType.Add(new CInputType("MYWORD", 2, EN_INTEGER_FLOAT.EN_INTEGER, EN_SIGNED.EN_SIGNED));
            manage.SetDataType(inputType);
            // Writes DataType.csv, which the next CDataTypeManage constructor reads back.
            Assert.True(manage.SaveFile());

            CDataTypeManage reloaded = new CDataTypeManage();
            CDataType myWord = reloaded.GetDataType("myword");
            // The lookup ignores case, and a two-byte signed integer maps to EN_SHORT.
            Assert.Equal((EN_DATA_TYPE.EN_SHORT, 2L), (myWord.Type, myWord.Length));
            // FF FF read as a signed short gives -1; the count argument is ignored since bytes are
            // given.
            Assert.Equal("-1", Value(Analyze("MYWORD m;", Load(0, 0, new byte[] { 0xFF, 0xFF }), manage: reloaded).ListC[0]));

            reloaded.InitialDataType();
            Assert.Null(reloaded.GetDataType("MYWORD"));
            // After the reset only the 11 default input types remain.
            Assert.Equal(11, reloaded.GetInputTypeCollection().Count);
        }
    }
}
