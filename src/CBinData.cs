/*
 * Holds the edited bytes as one list and maps every position as line times the bytes-per-line
 * constant plus a byte column. Loading, overwriting, inserting and deleting each change that list,
 * push a record onto the undo list, clear the redo list and hand the caller the new last line and
 * column through ref parameters. Undo and redo move records between the two lists and replay them
 * against the same list. Search hits are kept in Search and are rebuilt only when SearchWords runs
 * again. The decode methods render one display row of text per call.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace AnalyzeBin {
	/// <summary>
	/// 編集中のバイナリデータ。位置は行(16バイト単位)とバイト列(0..15)で表す
	/// </summary>
	public class CBinData {
		private List<Byte> _Data = new List<Byte>();
		/// <summary>
		/// Set by every recorded edit, undo and redo, and cleared only by SaveFile and ClearData,
		/// so undoing back to the saved state still counts as changed.
		/// </summary>
		private Boolean _ChangeFlag = false;
		private List<CUndoRedo> _UndoList = new List<CUndoRedo>();
		private List<CUndoRedo> _RedoList = new List<CUndoRedo>();
		/// <summary>
		/// Created on first use by DecodeSJIS and then reused; bytes it cannot map decode to
		/// U+FFFD, which IsOneChar then rejects.
		/// </summary>
		private Encoding? _Sjis;

		/// <summary>
		/// 読み込んだファイル全体の長さ
		/// </summary>
		public Int64 FileLength { get; private set; }
		public Int64 VirtualAddress { get; private set; }
		public CSearch Search { get; } = new CSearch();

		#region ファイル

		/// <summary>
		/// ファイルのoffsetからsizeバイトを読み込む(size 0はファイルの最後まで)
		/// </summary>
		public Boolean LoadFile(String name, ref Int64 lineMax, ref Int32 colMax, Int64 offset, Int64 size, Int64 virtualAddress) {
			Byte[] buf;
			Int64 fileLength;
			// The file is read before ClearData runs, so a failed open shows the message and keeps
			// the current data, undo history and search.
			try {
				using (FileStream fs = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					fileLength = fs.Length;
					// An offset past the end gives a zero-length buffer rather than an error, and
					// size 0 or a size larger than what remains reads to the end. Example: a
					// 100-byte file at offset 40 reads 60 bytes with size 0 and 20 bytes with size
					// 20.
					Int64 length = Math.Max(fileLength - offset, 0);
					if (size > 0 && size < length) {
						length = size;
					}
					buf = new Byte[length];
					fs.Seek(offset, SeekOrigin.Begin);
					fs.ReadExactly(buf, 0, buf.Length);
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
				return false;
			}
			ClearData();
			_Data.AddRange(buf);
			FileLength = fileLength;
			VirtualAddress = virtualAddress;
			GetMax(ref lineMax, ref colMax);
			return true;
		}

		/// <summary>
		/// 保持しているデータをファイルに書き込む
		/// </summary>
		public Boolean SaveFile(String name) {
			try {
				File.WriteAllBytes(name, _Data.ToArray());
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
				return false;
			}
			_ChangeFlag = false;
			return true;
		}

		/// <summary>
		/// 新規データ
		/// </summary>
		public void ClearData() {
			_Data.Clear();
			_ChangeFlag = false;
			_UndoList.Clear();
			_RedoList.Clear();
			Search.Clear();
			FileLength = 0;
			VirtualAddress = 0;
		}

		public Boolean IsChangeData() {
			return _ChangeFlag;
		}

		#endregion ファイル

		#region データ取得・編集

		public Byte GetBinData(Int64 line, Int32 column) {
			Int64 pos = line * ConstCls.DEF_BYTES_OF_LINE + column;
			// Positions outside the data read as 0, so the view can draw past the last byte
			// without checking.
			return (pos >= 0 && pos < _Data.Count) ? _Data[(Int32)pos] : (Byte)0;
		}

		/// <summary>
		/// offsetからlengthバイトのコピー。範囲がデータ内に収まらない時はnull
		/// </summary>
		public Byte[]? GetBinaryValue(Int64 offset, Int64 length) {
			if (offset < 0 || length < 0 || offset + length > _Data.Count) {
				return null;
			}
			return _Data.GetRange((Int32)offset, (Int32)length).ToArray();
		}

		public void InputBinaryData(Int64 line, Int32 column, Byte value, ref Int64 lineMax, ref Int32 colMax, Boolean overWrite) {
			SetBinaryArray(new Byte[] { value }, line * ConstCls.DEF_BYTES_OF_LINE + column, ref lineMax, ref colMax, overWrite);
		}

		/// <summary>
		/// offsetにbytesを上書きまたは挿入する。データが変わった時はtrue
		/// </summary>
		public Boolean SetBinaryArray(Byte[] bytes, Int64 offset, ref Int64 lineMax, ref Int32 colMax, Boolean overWrite) {
			Boolean ret = false;
			// The offset is clamped into 0..Count, so an edit beyond the end lands at the end.
			Int32 pos = (Int32)Math.Clamp(offset, 0, _Data.Count);
			// The copy keeps the undo record apart from the caller's array.
			Byte[] data = (Byte[])bytes.Clone();
			if (data.Length > 0) {
				if (overWrite && pos < _Data.Count) {
					// An overwrite that runs past the end appends the rest.
					Byte[] prev = _Data.GetRange(pos, Math.Min(data.Length, _Data.Count - pos)).ToArray();
					// An overwrite with identical bytes changes nothing and records no undo step;
					// a write that runs past the end always counts as a change.
					if (prev.Length < data.Length || !prev.AsSpan().SequenceEqual(data)) {
						Overwrite(pos, data);
						// Example: with 10 bytes, writing 4 bytes at 8 saves the 2 old bytes as
						// prev, replaces bytes 8 and 9 and appends 2 more; Undo later writes the 2
						// old bytes back and removes the 2 appended ones.
						AddUndo(EN_EDIT_METHOD.EN_OVERWRITE_DATA, pos, prev, data);
						ret = true;
					}
				} else {
					// Insert, or an overwrite at the very end, which only appends.
					_Data.InsertRange(pos, data);
					AddUndo(EN_EDIT_METHOD.EN_INSERT_DATA, pos, new Byte[0], data);
					ret = true;
				}
			}
			// Runs even when nothing changed, so the ref outputs are always set.
			GetMax(ref lineMax, ref colMax);
			return ret;
		}

		/// <summary>
		/// 開始から終了まで(終了を含む)を削除し、削除したデータを返す
		/// </summary>
		public Byte[]? DeleteDataWithUndoRedo(Int64 startLine, Int32 startColumn, Int64 endLine, Int32 endColumn, ref Int64 lineMax, ref Int32 colMax) {
			// Both ends are inclusive and clamped to the data. A range lying wholly past the end
			// leaves start after end, so nothing is removed and null is returned.
			Int64 start = Math.Max(startLine * ConstCls.DEF_BYTES_OF_LINE + startColumn, 0);
			Int64 end = Math.Min(endLine * ConstCls.DEF_BYTES_OF_LINE + endColumn, _Data.Count - 1);
			Byte[]? ret = null;
			if (start <= end) {
				ret = _Data.GetRange((Int32)start, (Int32)(end - start + 1)).ToArray();
				_Data.RemoveRange((Int32)start, ret.Length);
				AddUndo(EN_EDIT_METHOD.EN_DELETE_DATA, start, ret, new Byte[0]);
			}
			GetMax(ref lineMax, ref colMax);
			return ret;
		}

		public Byte[]? CutAndGetBinaryValue(Int64 startLine, Int32 startColumn, Int64 endLine, Int32 endColumn, ref Int64 lineMax, ref Int32 colMax) {
			return DeleteDataWithUndoRedo(startLine, startColumn, endLine, endColumn, ref lineMax, ref colMax);
		}

		/// <summary>
		/// lineMaxは最終行、colMaxは最終行の最後のバイトの次のキャレット列
		/// </summary>
		private void GetMax(ref Int64 lineMax, ref Int32 colMax) {
			// Example with 16 bytes per line: 35 bytes give lineMax 2 and colMax 3 times the
			// columns per byte, while exactly 32 bytes give lineMax 2 and colMax 0, a caret at the
			// start of an empty row.
			lineMax = _Data.Count / ConstCls.DEF_BYTES_OF_LINE;
			colMax = (_Data.Count % ConstCls.DEF_BYTES_OF_LINE) * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
		}

		private void Overwrite(Int32 pos, Byte[] data) {
			// Bytes that still fit are replaced in place and the rest are appended, so pos must be
			// at most Count.
			Int32 inside = Math.Min(data.Length, _Data.Count - pos);
			for (Int32 i = 0; i < inside; i++) {
				_Data[pos + i] = data[i];
			}
			_Data.AddRange(new ArraySegment<Byte>(data, inside, data.Length - inside));
		}

		private void AddUndo(EN_EDIT_METHOD method, Int64 offset, Byte[] prevData, Byte[] data) {
			_UndoList.Add(new CUndoRedo(method, offset, prevData, data));
			// A new edit makes the undone steps unreachable, so the redo history is dropped.
			_RedoList.Clear();
			_ChangeFlag = true;
		}

		#endregion データ取得・編集

		#region アンドゥードゥ

		/// <summary>
		/// 最新の編集を取り消す。moreは取り消せる編集がまだ残っているか
		/// </summary>
		public Boolean Undo(ref Int64 lineMax, ref Int32 colMax, ref CUndoRedo? step, ref Boolean more) {
			if (_UndoList.Count == 0) {
				more = false;
				return false;
			}
			CUndoRedo u = _UndoList[_UndoList.Count - 1];
			_UndoList.RemoveAt(_UndoList.Count - 1);
			// The position is rebuilt from the record's line and column with the same
			// bytes-per-line constant that the edit methods use.
			Int32 pos = (Int32)(u.StartLine * ConstCls.DEF_BYTES_OF_LINE + u.StartColumn);
			switch (u.Method) {
				case EN_EDIT_METHOD.EN_OVERWRITE_DATA:
					// An overwrite that grew the data is reversed in two steps: the saved bytes go
					// back at pos, then the bytes the overwrite appended after them are removed.
					// When nothing was appended, the removal count is 0.
					Overwrite(pos, u.PrevData);
					_Data.RemoveRange(pos + u.PrevData.Length, u.Data.Length - u.PrevData.Length);
					break;
				case EN_EDIT_METHOD.EN_INSERT_DATA:
					_Data.RemoveRange(pos, u.Data.Length);
					break;
				case EN_EDIT_METHOD.EN_DELETE_DATA:
					_Data.InsertRange(pos, u.PrevData);
					break;
			}
			_RedoList.Add(u);
			_ChangeFlag = true;
			step = u;
			// more lets the caller enable or disable its undo command without asking again.
			more = _UndoList.Count > 0;
			GetMax(ref lineMax, ref colMax);
			return true;
		}

		/// <summary>
		/// 最後に取り消した編集をやり直す。moreはやり直せる編集がまだ残っているか
		/// </summary>
		public Boolean Redo(ref Int64 lineMax, ref Int32 colMax, ref CUndoRedo? step, ref Boolean more) {
			if (_RedoList.Count == 0) {
				more = false;
				return false;
			}
			CUndoRedo r = _RedoList[_RedoList.Count - 1];
			_RedoList.RemoveAt(_RedoList.Count - 1);
			Int32 pos = (Int32)(r.StartLine * ConstCls.DEF_BYTES_OF_LINE + r.StartColumn);
			switch (r.Method) {
				case EN_EDIT_METHOD.EN_OVERWRITE_DATA:
					// Replaying the new bytes through Overwrite also re-appends any part that ran
					// past the end.
					Overwrite(pos, r.Data);
					break;
				case EN_EDIT_METHOD.EN_INSERT_DATA:
					_Data.InsertRange(pos, r.Data);
					break;
				case EN_EDIT_METHOD.EN_DELETE_DATA:
					_Data.RemoveRange(pos, r.PrevData.Length);
					break;
			}
			_UndoList.Add(r);
			_ChangeFlag = true;
			step = r;
			more = _RedoList.Count > 0;
			GetMax(ref lineMax, ref colMax);
			return true;
		}

		#endregion アンドゥードゥ

		#region 検索処理

		/// <summary>
		/// 文字列を指定の文字コードに変換して全て検索する。見つかればtrue
		/// </summary>
		public Boolean ProcSearchWords(String words, EN_CHARACTER_CODE code) {
			// The previous words and hits are dropped first; an empty converted string leaves no
			// hits.
			Search.Clear();
			Search.Words = CommonCls.ConvertUnicodeToCode(words, code);
			SearchWords();
			return Search.Results.Count > 0;
		}

		/// <summary>
		/// 同じバイト列を検索し直す(編集後)
		/// </summary>
		public void SearchWords() {
			Search.Results.Clear();
			Byte[] words = Search.Words;
			if (words.Length == 0) {
				return;
			}
			// The span views the list's storage directly and stays valid only while the list is
			// not changed, which holds inside this loop.
			ReadOnlySpan<Byte> data = CollectionsMarshal.AsSpan(_Data);
			Int32 pos = 0;
			while (true) {
				Int32 hit = data.Slice(pos).IndexOf(words);
				if (hit < 0) {
					break;
				}
				pos += hit;
				Search.Results.Add(new CSearchResult(pos, pos + words.Length - 1));
				// Skipping past the whole hit keeps hits from overlapping, so searching 41 41 in
				// 41 41 41 finds only offset 0. Hits are also added in ascending order, which the
				// next and previous lookups rely on.
				pos += words.Length;
			}
		}

		/// <summary>
		/// 指定位置以降で最初のヒット。無い時prevReturnなら先頭のヒット
		/// </summary>
		public CSearchResult? GetNextSearchWord(Int64 line, Int32 column, Boolean prevReturn) {
			Int64 pos = line * ConstCls.DEF_BYTES_OF_LINE + column;
			// Because results are ascending, the first one starting at or after pos is the nearest
			// one.
			foreach (var r in Search.Results) {
				if (r.StartLine * ConstCls.DEF_BYTES_OF_LINE + r.StartColumn >= pos) {
					return r;
				}
			}
			// prevReturn wraps around to the first hit when nothing lies at or after pos.
			return (prevReturn && Search.Results.Count > 0) ? Search.Results[0] : null;
		}

		/// <summary>
		/// 指定位置の一つ前のバイトより前で終わる最後のヒット
		/// </summary>
		public CSearchResult? GetPrevSearchWord(Int64 line, Int32 column) {
			Int64 pos = line * ConstCls.DEF_BYTES_OF_LINE + column;
			CSearchResult? ret = null;
			foreach (var r in Search.Results) {
				// Stops at the first hit ending at or after the byte before pos, so ret is the
				// last hit ending at least two bytes before pos. Example: with pos 20, a hit
				// ending at 18 is accepted and one ending at 19 is not.
				if (r.EndLine * ConstCls.DEF_BYTES_OF_LINE + r.EndColumn >= pos - 1) {
					break;
				}
				ret = r;
			}
			return ret;
		}

		#endregion 検索処理

		#region 文字表示

		public void DecodeSJIS(ref StringBuilder sb, Int32 count, Int64 line) {
			_Sjis ??= Encoding.GetEncoding(932, EncoderFallback.ReplacementFallback, new DecoderReplacementFallback("\uFFFD"));
			// Lead bytes 81-9F and E0-FC take two bytes and every other byte takes one; the
			// Shift_JIS decoder then turns those bytes into the character.
			Decode(sb, count, line, _Sjis, 1, p => ((_Data[p] >= 0x81 && _Data[p] <= 0x9F) || (_Data[p] >= 0xE0 && _Data[p] <= 0xFC)) ? 2 : 1);
		}

		public void DecodeUtf8(ref StringBuilder sb, Int32 count, Int64 line) {
			// The byte count comes from the UTF-8 lead byte alone; if the trailing bytes are
			// invalid, the decode yields U+FFFD and the bytes fall back to dots.
			Decode(sb, count, line, Encoding.UTF8, 1, p => (_Data[p] >= 0xF0) ? 4 : (_Data[p] >= 0xE0) ? 3 : (_Data[p] >= 0xC0) ? 2 : 1);
		}

		public void DecodeUtf16(ref StringBuilder sb, Int32 count, Int64 line) {
			// A high surrogate (D8..DB in the second byte) starts a 4-byte pair.
			Decode(sb, count, line, Encoding.Unicode, 2, p => (p + 1 < _Data.Count && (_Data[p + 1] & 0xFC) == 0xD8) ? 4 : 2);
		}

		/// <summary>
		/// 1行分の文字表示。nバイトの文字はn桁を占め(全角は2桁、残りは空白)、
		/// 行内で変換できないバイトは'.'にする。lengthは位置pから始まる文字のバイト数
		/// </summary>
		private void Decode(StringBuilder sb, Int32 count, Int64 line, Encoding enc, Int32 unit, Func<Int32, Int32> length) {
			// top is the row's first byte, and count is how many bytes of this row are shown.
			Int32 top = (Int32)(line * ConstCls.DEF_BYTES_OF_LINE);
			Int32 i = 0;
			while (i < count) {
				Int32 n = length(top + i);
				Rune r = default;
				// A character is shown only if all its bytes lie inside this row and they decode
				// to exactly one printable code point, so a character split across two rows shows
				// as dots.
				if (i + n <= count && IsOneChar(enc.GetString(CollectionsMarshal.AsSpan(_Data).Slice(top + i, n)), out r)) {
					// Code points from U+2E80 up, outside the half-width forms U+FF61..U+FFDF,
					// take two cells, and the padding keeps n bytes at n cells wide. Example: あ
					// (U+3042) is 3 bytes in UTF-8, so it is written with one space after it; in
					// Shift_JIS it is 2 bytes and gets no space.
					Int32 cells = (r.Value >= 0x2E80 && (r.Value < 0xFF61 || r.Value > 0xFFDF)) ? 2 : 1;
					sb.Append(r.ToString());
					sb.Append(' ', Math.Max(n - cells, 0));
				} else {
					// 変換できないバイト
					n = Math.Min(unit, count - i);
					sb.Append('.', n);
				}
				i += n;
			}
		}

		/// <summary>
		/// 表示できる1文字に変換できたか
		/// </summary>
		private static Boolean IsOneChar(String s, out Rune r) {
			// Rejects strings that are not exactly one code point, and rejects the replacement
			// character that stands for undecodable bytes.
			if (Rune.DecodeFromUtf16(s, out r, out Int32 used) != OperationStatus.Done || used != s.Length || r.Value == 0xFFFD) {
				return false;
			}
			UnicodeCategory cat = Rune.GetUnicodeCategory(r);
			return cat != UnicodeCategory.Control && cat != UnicodeCategory.PrivateUse && cat != UnicodeCategory.OtherNotAssigned;
		}

		#endregion 文字表示
	}
}
