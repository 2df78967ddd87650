using System;
using System.Collections.Generic;

namespace AnalyzeBin {
	/// <summary>
	/// 検索で見つかった1か所(開始・終了とも含む、列はバイト単位)
	/// </summary>
	public class CSearchResult {
		public Int64 StartLine { get; }
		public Int32 StartColumn { get; }
		public Int64 EndLine { get; }
		public Int32 EndColumn { get; }

		public CSearchResult(Int64 start, Int64 end) {
			StartLine = start / ConstCls.DEF_BYTES_OF_LINE;
			StartColumn = (Int32)(start % ConstCls.DEF_BYTES_OF_LINE);
			EndLine = end / ConstCls.DEF_BYTES_OF_LINE;
			EndColumn = (Int32)(end % ConstCls.DEF_BYTES_OF_LINE);
		}
	}

	/// <summary>
	/// 検索状態(検索するバイト列と見つかった場所)
	/// </summary>
	public class CSearch {
		public List<CSearchResult> Results { get; } = new List<CSearchResult>();
		/// <summary>
		/// The encoded search words; SearchWords finds them again after an edit.
		/// </summary>
		internal Byte[] Words = new Byte[0];

		/// <summary>
		/// 検索終了
		/// </summary>
		public void Clear() {
			Results.Clear();
			Words = new Byte[0];
		}
	}
}
