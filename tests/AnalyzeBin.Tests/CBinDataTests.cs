using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AnalyzeBin;
using Xunit;

namespace AnalyzeBin.Tests {
	/// <summary>
	/// CBinData driven as CBinaryEditControl drives it: positions are line and byte column, and
	/// every edit hands back the last line and the caret column past the last byte.
	/// </summary>
	public class CBinDataTests : IDisposable {
		static CBinDataTests() {
			// The control registers this in its constructor; Shift-JIS needs it.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		private readonly List<String> _Files = new List<String>();
		private Int64 _Line;
		private Int32 _Col;

		public void Dispose() {
			foreach (var f in _Files) {
				File.Delete(f);
			}
		}

		private String Temp(Byte[] bytes) {
			String f = Path.GetTempFileName();
			File.WriteAllBytes(f, bytes);
			_Files.Add(f);
			return f;
		}

		private CBinData Load(params Byte[] bytes) {
			var d = new CBinData();
			Assert.True(d.LoadFile(Temp(bytes), ref _Line, ref _Col, 0, 0, 0));
			return d;
		}

		private static Byte[] Seq(Int32 n) => Enumerable.Range(0, n).Select(i => (Byte)i).ToArray();

		// All bytes, counted back from the line and column figures as the control does.
		private Byte[] Bytes(CBinData d) => d.GetBinaryValue(0, _Line * 16 + _Col / 3);

		private CUndoRedo Step(CBinData d, Boolean undo, Boolean more) {
			CUndoRedo step = null;
			Boolean next = !more;
			Assert.True(undo ? d.Undo(ref _Line, ref _Col, ref step, ref next) : d.Redo(ref _Line, ref _Col, ref step, ref next));
			Assert.Equal(more, next);
			return step;
		}

		// The text column of one line, with the count OnRender passes.
		private String Text(CBinData d, EN_CHARACTER_CODE code, Int64 line) {
			var sb = new StringBuilder();
			Int32 count = (line != _Line) ? 16 : _Col / 3;
			if (code == EN_CHARACTER_CODE.EN_SJIS) d.DecodeSJIS(ref sb, count, line);
			if (code == EN_CHARACTER_CODE.EN_UTF8) d.DecodeUtf8(ref sb, count, line);
			if (code == EN_CHARACTER_CODE.EN_UTF16) d.DecodeUtf16(ref sb, count, line);
			return sb.ToString();
		}

		#region jobs

		[Fact]
		public void Open_ReadsSizeBytesFromOffset_AndStartsClean() {
			String file = Temp(Seq(40));
			var d = new CBinData();
			Assert.True(d.LoadFile(file, ref _Line, ref _Col, 5, 20, 0x1000));
			Assert.Equal((1L, 12), (_Line, _Col));
			Assert.Equal(Seq(25).Skip(5), Bytes(d));
			Assert.Equal((40L, 0x1000L), (d.FileLength, d.VirtualAddress));

			d.InputBinaryData(0, 0, 0x41, ref _Line, ref _Col, true);
			Assert.True(d.ProcSearchWords("A", EN_CHARACTER_CODE.EN_ASCII));
			Assert.True(d.IsChangeData());
			// Size 0 reads to the end; a new open drops the change flag, the undo steps and the search.
			Assert.True(d.LoadFile(file, ref _Line, ref _Col, 30, 0, 0));
			Assert.Equal(Seq(40).Skip(30), Bytes(d));
			Assert.False(d.IsChangeData());
			Assert.Empty(d.Search.Results);
			CUndoRedo step = null;
			Boolean more = false;
			Assert.False(d.Undo(ref _Line, ref _Col, ref step, ref more));

			// The open dialog's hex box: the bound text is told to read again, now in hex.
			var select = new CFileSelect { OffsetRawData = 26 };
			var changed = new List<String>();
			select.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
			select.CheckOffsetRawData = true;
			Assert.Contains("strOffsetRawData", changed);
			Assert.Equal("1a", select.strOffsetRawData);
		}

		[Fact]
		public void Edit_UndoesAndRedoesEachStep() {
			var d = Load(0, 1, 2, 3);
			d.InputBinaryData(0, 1, 0xAA, ref _Line, ref _Col, true);
			d.InputBinaryData(0, 0, 0xBB, ref _Line, ref _Col, false);
			d.DeleteDataWithUndoRedo(0, 2, 0, 3, ref _Line, ref _Col);
			Assert.Equal(new Byte[] { 0xBB, 0, 3 }, Bytes(d));

			var step = Step(d, true, true);
			Assert.Equal((EN_EDIT_METHOD.EN_DELETE_DATA, 0L, 2), (step.Method, step.StartLine, step.StartColumn));
			Assert.Equal(new Byte[] { 0xAA, 2 }, step.PrevData);
			Assert.Equal(new Byte[] { 0xBB, 0, 0xAA, 2, 3 }, Bytes(d));
			Assert.Equal(EN_EDIT_METHOD.EN_INSERT_DATA, Step(d, true, true).Method);
			step = Step(d, true, false);
			Assert.Equal((EN_EDIT_METHOD.EN_OVERWRITE_DATA, 1), (step.Method, step.StartColumn));
			Assert.Equal(new Byte[] { 1 }, step.PrevData);
			Assert.Equal(new Byte[] { 0, 1, 2, 3 }, Bytes(d));

			Step(d, false, true);
			Step(d, false, true);
			Assert.Equal(EN_EDIT_METHOD.EN_DELETE_DATA, Step(d, false, false).Method);
			Assert.Equal(new Byte[] { 0xBB, 0, 3 }, Bytes(d));

			// A new edit drops the redo steps.
			Step(d, true, true);
			d.InputBinaryData(0, 0, 0x11, ref _Line, ref _Col, true);
			CUndoRedo none = null;
			Boolean more = true;
			Assert.False(d.Redo(ref _Line, ref _Col, ref none, ref more));
		}

		[Fact]
		public void Cut_ReturnsAndRemovesRangeAcrossLines() {
			var d = Load(Seq(20));
			Assert.Equal(new Byte[] { 14, 15, 16, 17 }, d.CutAndGetBinaryValue(0, 14, 1, 1, ref _Line, ref _Col));
			Assert.Equal((1L, 0), (_Line, _Col));
			Assert.Equal(Seq(14).Concat(new Byte[] { 18, 19 }), Bytes(d));
			Step(d, true, false);
			Assert.Equal(Seq(20), Bytes(d));
		}

		[Fact]
		public void Search_NextPreviousAndWrap() {
			var d = Load(Encoding.ASCII.GetBytes("abc-abc-------abc-abc"));
			Assert.True(d.ProcSearchWords("abc", EN_CHARACTER_CODE.EN_ASCII));
			Assert.Equal(new[] { 0, 4, 14, 18 }, d.Search.Results.Select(r => (Int32)r.StartLine * 16 + r.StartColumn));
			var cross = d.Search.Results[2];
			Assert.Equal((0L, 14, 1L, 0), (cross.StartLine, cross.StartColumn, cross.EndLine, cross.EndColumn));

			// The caret rests one byte past the selected hit.
			Assert.Same(d.Search.Results[1], d.GetNextSearchWord(0, 3, false));
			Assert.Same(d.Search.Results[0], d.GetPrevSearchWord(0, 7));
			Assert.Null(d.GetPrevSearchWord(0, 3));
			Assert.Null(d.GetNextSearchWord(1, 5, false));
			Assert.Same(d.Search.Results[0], d.GetNextSearchWord(1, 5, true));

			// After an edit the same bytes are found again; Clear ends the search.
			d.InputBinaryData(0, 5, 0x2D, ref _Line, ref _Col, true);
			d.SearchWords();
			Assert.Equal(3, d.Search.Results.Count);
			d.Search.Clear();
			d.SearchWords();
			Assert.Empty(d.Search.Results);
		}

		[Fact]
		public void Save_WritesHeldBytesAndClearsChange() {
			var d = Load(0, 1, 2, 3);
			d.InputBinaryData(0, 4, 0x44, ref _Line, ref _Col, true);
			String file = Temp(new Byte[0]);
			Assert.True(d.SaveFile(file));
			Assert.Equal(new Byte[] { 0, 1, 2, 3, 0x44 }, File.ReadAllBytes(file));
			Assert.False(d.IsChangeData());
		}

		[Fact]
		public void TextColumn_DecodesEachLineInItsCells() {
			var d = Load(Encoding.Unicode.GetBytes("Hello, wあ😀\0").Append((Byte)0x78).ToArray());
			Assert.Equal("H e l l o ,   w ", Text(d, EN_CHARACTER_CODE.EN_UTF16, 0));
			// Wide characters fill their bytes (a surrogate pair its four); a control character and a lone byte show '.'.
			Assert.Equal("あ😀  ...", Text(d, EN_CHARACTER_CODE.EN_UTF16, 1));
		}

		#endregion

		#region rules

		[Fact]
		public void LineAndColumn_At16ByteBoundary() {
			var d = Load(Seq(15));
			Assert.Equal((0L, 45), (_Line, _Col));
			d.InputBinaryData(0, 15, 0xFF, ref _Line, ref _Col, true);
			Assert.Equal((1L, 0), (_Line, _Col));
			d.DeleteDataWithUndoRedo(0, 15, 0, 15, ref _Line, ref _Col);
			Assert.Equal((0L, 45), (_Line, _Col));
		}

		[Fact]
		public void Overwrite_PastEndAppends_InsertShifts() {
			var d = Load(0, 1, 2, 3);
			Assert.True(d.SetBinaryArray(new Byte[] { 0xA, 0xB, 0xC, 0xD }, 2, ref _Line, ref _Col, true));
			Assert.Equal(new Byte[] { 0, 1, 0xA, 0xB, 0xC, 0xD }, Bytes(d));
			Assert.Equal(new Byte[] { 2, 3 }, Step(d, true, false).PrevData);
			Assert.Equal(new Byte[] { 0, 1, 2, 3 }, Bytes(d));

			d.SetBinaryArray(new Byte[] { 0xA, 0xB }, 2, ref _Line, ref _Col, false);
			Assert.Equal(new Byte[] { 0, 1, 0xA, 0xB, 2, 3 }, Bytes(d));

			// Overwriting at the very end only appends, so undo takes it as an insert.
			d.InputBinaryData(0, 6, 0xE, ref _Line, ref _Col, true);
			Assert.Equal(EN_EDIT_METHOD.EN_INSERT_DATA, Step(d, true, true).Method);
			Assert.Equal(6, Bytes(d).Length);
		}

		[Fact]
		public void GetBinaryValue_NullOutsideData_CopyInside() {
			var d = Load(0, 1, 2, 3);
			Assert.Null(d.GetBinaryValue(2, 3));
			Assert.Null(d.GetBinaryValue(-1, 1));
			Byte[] v = d.GetBinaryValue(2, 2);
			Assert.Equal(new Byte[] { 2, 3 }, v);
			v[0] = 9;
			Assert.Equal(2, d.GetBinData(0, 2));
		}

		[Fact]
		public void GridEdit_OverwritesInPlace_SameBytesChangeNothing() {
			var d = Load(0, 1, 2, 3);
			Assert.False(d.SetBinaryArray(new Byte[] { 1, 2 }, 1, ref _Line, ref _Col, true));
			Assert.False(d.IsChangeData());
			Assert.True(d.SetBinaryArray(new Byte[] { 9, 9 }, 1, ref _Line, ref _Col, true));
			Assert.Equal(new Byte[] { 0, 9, 9, 3 }, Bytes(d));
			Assert.Equal(new Byte[] { 1, 2 }, Step(d, true, false).PrevData);
		}

		[Fact]
		public void ShiftJis_PairFillsTwoCells_SplitPairShowsDots() {
			// A, あ (82 A0), half-width ｱ (B1), 80, ten spaces, then a lead byte whose pair crosses the line.
			var line0 = new Byte[] { 0x41, 0x82, 0xA0, 0xB1, 0x80 }.Concat(Enumerable.Repeat((Byte)0x20, 10)).Append((Byte)0x82);
			var d = Load(line0.Append((Byte)0xA0).ToArray());
			Assert.Equal("Aあｱ.          .", Text(d, EN_CHARACTER_CODE.EN_SJIS, 0));
			Assert.Equal(".", Text(d, EN_CHARACTER_CODE.EN_SJIS, 1));
		}

		[Fact]
		public void Utf8_SequenceFillsItsBytes_CutSequenceShowsDots() {
			// é (2 bytes), あ (3, wide), 😀 (4, wide), a stray continuation byte, a, and あ cut at the end.
			var d = Load(Encoding.UTF8.GetBytes("éあ😀").Concat(new Byte[] { 0x80, 0x61, 0xE3, 0x81 }).ToArray());
			Assert.Equal("é あ 😀  .a..", Text(d, EN_CHARACTER_CODE.EN_UTF8, 0));
		}

		[Fact]
		public void Utf16Search_FindsLittleEndianUnitsOnly() {
			var d = Load(Encoding.ASCII.GetBytes("AB").Concat(Encoding.Unicode.GetBytes("AB")).ToArray());
			Assert.True(d.ProcSearchWords("AB", EN_CHARACTER_CODE.EN_UTF16));
			var hit = Assert.Single(d.Search.Results);
			Assert.Equal((2, 5), (hit.StartColumn, hit.EndColumn));
		}

		#endregion
	}
}
