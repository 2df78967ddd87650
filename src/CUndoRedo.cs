using System;

namespace AnalyzeBin {
	/// <summary>
	/// 編集1回分のアンドゥ・リドゥ情報
	/// </summary>
	public class CUndoRedo {
		public EN_EDIT_METHOD Method { get; }
		public Int64 StartLine { get; }
		/// <summary>
		/// Byte column (0..15), not the caret column.
		/// </summary>
		public Int32 StartColumn { get; }
		/// <summary>
		/// 編集前のデータ(上書き・削除されたバイト)
		/// </summary>
		public Byte[] PrevData { get; }
		/// <summary>
		/// 編集で書き込んだデータ(リドゥ用)
		/// </summary>
		public Byte[] Data { get; }

		public CUndoRedo(EN_EDIT_METHOD method, Int64 offset, Byte[] prevData, Byte[] data) {
			Method = method;
			StartLine = offset / ConstCls.DEF_BYTES_OF_LINE;
			StartColumn = (Int32)(offset % ConstCls.DEF_BYTES_OF_LINE);
			PrevData = prevData;
			Data = data;
		}
	}
}
