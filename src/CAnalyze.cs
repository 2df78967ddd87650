/*
 * Parses C-like structure declarations and lays them over a binary image, building a tree of
 * CStructData entries with byte ranges, names, array counts and fetched bytes. AnalyzeC first
 * substitutes #define values into the text, then splits it into lines for AnalyzeStructure, which
 * recurses once per struct or union and returns when that level's closing line is reached. Array
 * sizes and jump targets are expressions evaluated by GetValue, which can read the values of
 * entries already laid out through SearchValue, so an expression can only refer to entries placed
 * before it. Under x86 alignment, offsets and padding are recomputed by CalcX86AlignMent each time
 * a top-level struct or union closes. GetCData later maps a source line back to its entry and to
 * the union selections on the way to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows;

using AnalyzeBin.Properties;



namespace AnalyzeBin
{
	/// <summary>
	/// Holds the result of one analysis in ListC together with the settings it ran with; each call
	/// to AnalyzeC overwrites the fields and the list, so an instance describes one layout at a
	/// time.
	/// </summary>
	public class CAnalyze
	{
		/// <summary>
		/// Source bytes; member values are read from it by start offset and length once offsets are
		/// known.
		/// </summary>
		CBinData _BinData;
		/// <summary>
		/// Address that offset 0 of the binary corresponds to; jump targets are absolute addresses
		/// and become offsets by subtracting it.
		/// </summary>
		ulong _VirtualAddress;
		CDataTypeManage		_ManageData;
		/// <summary>
		/// Byte order passed to GetStringFromBytes when a member's value is read for an expression.
		/// </summary>
		EN_ENDIAN			_Endian;
		/// <summary>
		/// Decides when member bytes are fetched and whether CalcX86AlignMent re-lays out a closed
		/// top-level structure.
		/// </summary>
		EN_ALIGNMENT _MemoryAlignment;
		/// <summary>
		/// Counter passed by reference to SetColor for each plain member and incremented each time
		/// a union closes; reset at the start of each analysis.
		/// </summary>
		long _colorNum;
		/// <summary>
		/// Top-level entries in declaration order, jump entries included; structs and unions hold
		/// their members in Data. Cleared at the start of AnalyzeC and before many analysis errors
		/// are thrown.
		/// </summary>
		public List<CStructData> ListC = new List<CStructData>();

		public CAnalyze(int memoryAlignment)
		{
			// The integer is cast directly, so it must be a defined EN_ALIGNMENT value.
			_MemoryAlignment = (EN_ALIGNMENT)memoryAlignment;
		}

		/// <summary>
		/// Returns true when the analysis finishes; failures arrive as EanalyzeException, not as
		/// false. Substitution runs on two copies: noCommentText, with comments removed, is used to
		/// find #define lines so commented-out defines are ignored, while analyzeText keeps its
		/// comments and line breaks so line numbers in later errors match the input; CommentCheck
		/// blanks those comments line by line afterwards.
		/// </summary>
		public bool AnalyzeC(string text, CBinData binData, ulong virtualAddress, CDataTypeManage manageData, EN_ENDIAN endian)
		{
			string analyzeText = text;
			_BinData = binData;
			_VirtualAddress = virtualAddress;
			_ManageData = manageData;
			_Endian = endian;
			ListC.Clear();
			
			//コメントを削除する
			string	noCommentText		= Regex.Replace(text, @"(?<!//.*)/\*([^\*]|\*[^/])*\*/", "", RegexOptions.Multiline);
			// Block comments go first, except those opening after // on the same line, so a line
			// comment containing the opening marker cannot swallow the following lines; line
			// comments are then dropped.
			noCommentText		= Regex.Replace(noCommentText, "//.*$", "", RegexOptions.Multiline);
			int	iNextIndex	= 0;
			while (true)
			{
				//'#define'を探す
				Regex	reg			= new Regex(@"^[^\r\n\w]*#define[^\r\n\w]+(\w+)([^\r\n]*)", RegexOptions.Multiline);
				// Group 1 is the defined name and group 2 the rest of that line, leading
				// whitespace included, which becomes the replacement text.
				Match	match		= reg.Match(noCommentText, iNextIndex);
				if (!match.Success)
					break;

				Regex	reg1			= new Regex(@"[\w]+");
				// A define whose value has no word character, such as one with nothing after the
				// name, is rejected.
				Match	match1			= reg1.Match(match.Groups[2].ToString());
				if (!match1.Success)
					throw new EanalyzeException(String.Format(Resources.MSG_ERR_29,
																		   match.Groups[0].ToString()), 0, 0);


				//変数置換を '#define行以外' と 'コメント以外' で行う
				Regex	reg2	= new Regex(
										   @"^(?!\s*(#define[\s]+" + match.Groups[1] + @"|//|/\*))(.*)(\b"		+ match.Groups[1] + @"\b)",
										   RegexOptions.Multiline);

				// reg2 skips the #define line for this name and lines starting with a comment
				// marker; group 2 is everything before the last whole-word occurrence of the name
				// on a line, so the replacement keeps that prefix, puts the value where the name
				// was and leaves the rest of the line as it was.
				if (reg2.Matches(analyzeText).Count > 0)
					analyzeText	= reg2.Replace(analyzeText, "${2}" + match.Groups[2].ToString());

				// Substituting noCommentText as well means a later #define whose value uses this
				// name picks up the expanded text.
				if (reg2.Matches(noCommentText).Count > 0)
					noCommentText	= reg2.Replace(noCommentText, "${2}" + match.Groups[2].ToString());
				// The search resumes at the last character of this #define's value, an index into
				// noCommentText as it was before the substitution above; the value is never empty here
				// because the word check above threw.
				iNextIndex		= match.Groups[2].Index + match.Groups[2].Length -1;
				// Regex.Match rejects a start index past the end of the text, which can happen
				// once substitution has shortened it.
				if (iNextIndex >= noCommentText.Length)
					break;
			}
			//置換後のテキストを解析
			
			string[]	arrayTotal	= analyzeText.Replace("\r\n", "\n").Split('\n');
			_colorNum		= 0;
			AnalyzeStructure(arrayTotal, 0, null, false);
			return true;
		}

		/// <summary>
		/// 構造体解析
		/// </summary>
		public long AnalyzeStructure(string[] arrayStr, long arrayStart, CStructData parent, bool bComment)
		{
			// Parses lines from arrayStart for one nesting level and returns the index of the line
			// that closed it, or arrayStr.Length when input runs out or the user cancels at a
			// jump. Callers assign the result to their loop counter, so their next step starts
			// after the closing line. bComment brings in an open block comment; parent is the
			// struct or union being filled, or null at top level.
			long	arrayCnt	= 0;
			Match	match		= null;
			try
			{
				for (arrayCnt = arrayStart; arrayCnt < arrayStr.Length; arrayCnt++)
				{
					// Comment text is overwritten in the array itself, so the regex below and the
					// columns it reports see spaces; the returned flag says whether a block
					// comment is still open at line end.
					bComment	= CommentCheck(ref arrayStr[arrayCnt], arrayCnt, 0, bComment);

					// Group 2 is the leading word or a closing brace and group 3 the rest of the
					// line; lines starting with #define or //, and lines with neither a word nor a
					// brace first, are skipped.
					Regex	reg	= new Regex(@"^(?!\s*(#define|//))\s*(\w+|})(.*)");
					Match	lineMatch = reg.Match(arrayStr[arrayCnt]);
					if (lineMatch.Success)
					{
						if (lineMatch.Groups[2].Value == @"typedef")
						{
							Regex		reg2	= new Regex(@"(\w+)\s+(\w+)(.*)");
							// For typedef the match is redone from the keyword, so group 2 becomes
							// the type name after it and group 3 what follows; a typedef with
							// nothing after it is skipped.
							Match		typedefMatch	= reg2.Match(arrayStr[arrayCnt], lineMatch.Groups[2].Index);
							if (!typedefMatch.Success)
								continue;
							lineMatch			= typedefMatch;
						}

						// The first word chooses the entry kind; an unknown word is an error
						// reported at its column.
						CDataType 	dType =	_ManageData.GetDataType(lineMatch.Groups[2].Value);
						if (dType == null)
						{
							ListC.Clear();
							throw new EanalyzeException(String.Format(Resources.MSG_ERR_16,
						 		arrayCnt + 1, lineMatch.Groups[2].Value),
								arrayCnt,
								lineMatch.Groups[2].Index);
						}
						CStructData	myStruct;
						switch (dType.Type)
						{
							case EN_DATA_TYPE.EN_STRUCT:
							case EN_DATA_TYPE.EN_UNION:
							{
								// The new level gets an empty range at the current position and is
								// attached before its members are parsed; the recursive call
								// consumes lines up to its closing line and leaves its size set,
								// so the parent update after the switch sees it.
								myStruct	= new CStructData(dType, arrayCnt);
								SetStructIdx(parent, myStruct);
								AddListOrAddChild(parent, myStruct);
								arrayCnt	= AnalyzeStructure(arrayStr, arrayCnt+1, myStruct, bComment);
								break;
							}

							case EN_DATA_TYPE.EN_JMP:
							{
								// The rest of the line is an address expression, evaluated like an
								// array size, so it may contain numbers, hex, operators and member
								// paths.
								string	sData	= lineMatch.Groups[3].ToString().Trim();
								sData	= Regex.Replace(sData, @"//.*", "");
								if (sData == "")
								{
									ListC.Clear();
									throw new EanalyzeException(String.Format(Resources.MSG_ERR_18,
																	   arrayCnt+1),
															arrayCnt,
															lineMatch.Groups[3].Index);
								}
								long	iJmpIndex	= GetArrayIndex(arrayCnt, lineMatch.Groups[3].Index, sData);
								// Stored as EndIdx, this makes the next plain top-level entry,
								// which starts at the last EndIdx plus one, land on the target.
								// Example: virtual address 0x1000 and target 0x1010 give iOffset
								// 0xF, so the next entry starts at offset 0x10; a target below the
								// virtual address gives less than -1 and is rejected.
								long	iOffset		= (iJmpIndex - 1) - (long)_VirtualAddress;
								if (iOffset < -1)
								{
									ListC.Clear();
									throw new EanalyzeException(String.Format(Resources.MSG_ERR_17,
																	   arrayCnt+1),
															arrayCnt,
															lineMatch.Groups[3].Index);
								}
								//ジャンプ先がアドレス型データの範囲内なら、続行するか確認する
								int	listIdx	= 0;
								// Landing inside an existing address-type top-level entry needs
								// the user's confirmation; No ends the whole analysis, since
								// returning arrayStr.Length makes each caller's loop finish in
								// turn.
								if (CheckAddressForJMPidx(iOffset+1, ref listIdx))
								{
									if (System.Windows.MessageBox.Show(
											String.Format(Resources.MSG_INF_09, arrayCnt + 1, iJmpIndex, String.Format("{0:x}", iJmpIndex),
														  ListC[listIdx].LineCnt + 1, ListC[listIdx].Name),
										Resources.MSG_INF_TITLE_06,
										MessageBoxButton.YesNo) == MessageBoxResult.No)
										return	arrayStr.Length;
								}
								// The jump entry is added to ListC even inside a struct, holds the
								// target address as its bytes, is skipped by RecursiveGetCData's
								// marker lookup, and continue bypasses the parent size update.
								CStructData	curStruct	= new CStructData(dType, arrayCnt);
								curStruct.EndIdx			= iOffset;
								curStruct.BinaryValue		= BitConverter.GetBytes(iJmpIndex);
								curStruct.IsDrawMarker		= false;
								ListC.Add(curStruct);

								continue;
							}
							// Closes the current level: reads the instance name and optional count
							// after the keyword, fixes the parent's range and size, and returns
							// this line's index to the caller.
							case EN_DATA_TYPE.EN_LAST:
							{
								//通常データ、或いは終端
								if (parent == null)	//母体が無いならエラー
								{
									ListC.Clear();
									throw new EanalyzeException(String.Format(Resources.MSG_ERR_19,
																	   arrayCnt+1),
														arrayCnt,
														lineMatch.Groups[2].Index);
								}
								Regex		reg2	= new Regex(@"\s*(\w+)\s*\[\s*(.*)\s*\]");
								// Group 1 is the instance name and group 2 the bracket contents,
								// evaluated as an expression.
								match			= reg2.Match(arrayStr[arrayCnt], lineMatch.Groups[3].Index);
								if (match.Success)
								{
									parent.Arry_size	= GetArrayIndex(arrayCnt, match.Groups[2].Index, match.Groups[2].ToString());
									//配列のサイズが０以下ならエラー
									if (parent.Arry_size <= 0)
									{
										ListC.Clear();
										throw new EanalyzeException(String.Format(Resources.MSG_ERR_20,
																		   arrayCnt+1),
															arrayCnt,
															match.Groups[2].Index);
									}
									parent.Name			= match.Groups[1].ToString();
								}
								else
								{
									// Without brackets the level has one instance; the name is the
									// first word if there is one, otherwise it is left as it was.
									parent.Arry_size	= 1;
									Regex		reg3	= new Regex(@"\s*(\w+)");
									match		= reg3.Match(arrayStr[arrayCnt], lineMatch.Groups[3].Index);
									if (match.Success)
									{
										parent.Name 	= match.Groups[1].ToString();
									}
								}

								if (parent.DataType.Type == EN_DATA_TYPE.EN_STRUCT)
								{
									// Length was summed from the members after the switch on
									// earlier lines. Example: StartIdx 4, Length 6 and two
									// instances give EndIdx 4 + 12 - 1 = 15.
									parent.EndIdx		= parent.StartIdx + parent.Length * parent.Arry_size -1;
								}
								else if (parent.DataType.Type == EN_DATA_TYPE.EN_UNION)
								{
									// A union's length is its largest member, counting member
									// arrays: members of 4 bytes and of 2 bytes by 3 give Length
									// 6. A union with no members keeps its empty range.
									++_colorNum;
									if (parent.Data != null)
									{
										parent.Length			= 0;
										foreach(CStructData cData in parent.Data)
										{
											long	l_len	= cData.Length * cData.Arry_size;
											if (l_len >= parent.Length)
												parent.Length	= l_len;
										}
										parent.EndIdx			= parent.StartIdx + parent.Length * parent.Arry_size -1;
									}
								}
								// Layout is recomputed only when a level found in ListC, that is a
								// top-level one, closes; that call walks all nested members, so
								// inner closings skip this step.
								if (_MemoryAlignment == EN_ALIGNMENT.EN_X86)
								{
									bool	bFound	= false;
									int	parentIdx	= 0;
									for(; parentIdx < ListC.Count;++parentIdx)
									{
										if (ListC[parentIdx] == parent)
										{
											bFound	= true;
											break;
										}
									}
									if (bFound)
										CalcX86AlignMent(ListC, parentIdx, null, ListC[parentIdx].StartIdx);
								}
								return arrayCnt;
							}
							default:
							{
								// A plain member: CheckArray reads its name and count, then it is
								// placed right after the parent's current end, after the last
								// top-level entry, or at 0 for the very first.
								myStruct	= new CStructData(dType, arrayCnt);

								//配列の番号の取得
								CheckArray(arrayCnt, lineMatch.Groups[3].Index, lineMatch.Groups[3].Value, ref myStruct);


								//直前のデータの次の番地を開始位置とする
								long iBeforeStart		= 0;
								// EN_BYTE is what SetColor receives as the parent type when there
								// is no parent.
								EN_DATA_TYPE	enParentType		= EN_DATA_TYPE.EN_BYTE;
								if (parent != null)
								{
									iBeforeStart		= parent.EndIdx + 1;
									enParentType		= parent.DataType.Type;
								}
								else if (ListC.Count != 0)
								{
									iBeforeStart		= ListC.Last().EndIdx + 1;
								}
								myStruct.SetIdx(iBeforeStart);
								myStruct.SetColor(enParentType, ref _colorNum);

								//メモリアライメントがNONEの場合、バイナリーデータを先行入力しておく
								if (_MemoryAlignment == EN_ALIGNMENT.EN_NONE
								||	parent == null)
								{
									// Besides alignment none, top-level members are read here too;
									// members nested under x86 rules get their bytes in
									// CalcX86AlignMent once offsets are final. A null result
									// leaves the member without bytes.
									byte[]	binaryValue	= _BinData.GetBinaryValue(myStruct.StartIdx, myStruct.Length);
									if (binaryValue != null)
									{
										myStruct.SetBinaryValue(binaryValue);
									}
								}

								AddListOrAddChild(parent, myStruct);
								break;
							}
						}

						if (parent != null)
						{
							if (parent.DataType.Type == EN_DATA_TYPE.EN_STRUCT)
							{
								// Only a struct grows here: its Length adds each member's full
								// size and its end follows the last member, so the next member
								// starts right after. A union's size is set when it closes.
								parent.Length		= parent.Length + myStruct.Length * myStruct.Arry_size;
								parent.EndIdx		= myStruct.EndIdx;
							}
							//親クラス内の各要素にある最大アライメント値を記憶する
							//自分が構造体なら、その最大アライメントを、自分の最大値に入れる
							//自分が構造体でないなら、自分自身のバイトサイズを、最大値に入れる
							//各要素の最大値の中から、一番大きい値が摘出される
							if (myStruct.DataType.IsStructOrUnion())
							{
								if (myStruct.MaxAliment > parent.MaxAliment)
									parent.MaxAliment		= myStruct.MaxAliment;
							}
							else
							{
								// A plain member contributes its element size: an int array of
								// Length 4 by 4 contributes 4, not 16.
								if (myStruct.Length > parent.MaxAliment)
								{
									parent.MaxAliment	= myStruct.Length;
								}
							}
						}
					}
				}
			}
			catch (FormatException)
			{
				// A format error raised while parsing this line becomes an analysis error for it.
				ListC.Clear();
				throw new EanalyzeException(String.Format(Resources.MSG_ERR_21,
															   arrayCnt+1, (match != null) ? match.Groups[5].Value : null),
													arrayCnt, (match == null) ? 0 : match.Groups[5].Index);
			}
			return arrayStr.Length;
		}



		/// <summary>
		/// コメント '/*' ～ '*/'の部分が入っていた場合、空白を入れ込む処理
		/// </summary>
		static bool CommentCheck(ref string str, long arrayCnt, int startIdx, bool bComment)
		{
			// Handles one line from startIdx and returns whether a block comment is still open at
			// its end. Comment text is replaced by spaces rather than removed so the remaining
			// text keeps its columns; after an unclosed opening marker the line is cut off. The
			// rest of the line is handled by recursion, so several comments on one line all get
			// blanked.
			int		iStartComment;
			int		iEndComment;
			//前回の解析結果により変わる。
			//コメント中でないなら、'/*' と '*/' の取得
			//コメント中なら、'*/'の取得
			if (!bComment)
			{
				iStartComment	= str.IndexOf(ConstCls.DEF_COMMENT_START, startIdx);
				iEndComment		= str.IndexOf(ConstCls.DEF_COMMENT_END, startIdx);
				if (iEndComment != -1)
				{
					// A closing marker with no opening marker before it on this line is an error.
					if (iStartComment == -1
					||	iEndComment < iStartComment)
					{
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_28,
															   arrayCnt+1), arrayCnt, iEndComment);
					}
					else if (iStartComment <= iEndComment && iStartComment + ConstCls.DEF_COMMENT_START.Length-1 >= iEndComment)
					{
						// The closing marker found starts inside the opening marker itself, so it
						// does not count; the search is redone after the opening marker.
						if (str.Length > iStartComment + ConstCls.DEF_COMMENT_START.Length)
						{
							iEndComment		= str.IndexOf(ConstCls.DEF_COMMENT_END, iStartComment + ConstCls.DEF_COMMENT_START.Length);
						}
						else
						{
							iEndComment		= -1;
						}
					}
				}
				if (iStartComment >= 0)
				{
					// A line-comment marker before the opening marker means the opening marker is
					// commented out, so the line is cut at the line comment.
					int		iLineComment	= str.IndexOf(ConstCls.DEF_COMMENT_LINE, startIdx);
					if (iLineComment != -1
					&&	iLineComment < iStartComment)
					{
						//頭に'//'が入っていたら、以下行消去
						if (iLineComment > 0)
							str	= str.Substring(0, iLineComment);
						else
							str	= "";
					}
					else
					{
						//コメント部分を空白で埋める
						if (iEndComment >= 0)
						{
							string		l_str	= "";
							if (iStartComment > 0)
								l_str	= str.Substring(0, iStartComment);
							// Example: opening marker at column 4, closing marker at column 7 and
							// a two-character closing marker give 5 spaces over columns 4 to 8, so
							// the line length is unchanged.
							l_str	+= "".PadRight(iEndComment + ConstCls.DEF_COMMENT_END.Length - iStartComment);

							if (iEndComment + ConstCls.DEF_COMMENT_END.Length < str.Length)
								str	= l_str + str.Substring(iEndComment + ConstCls.DEF_COMMENT_END.Length);
							else
								str	= l_str;
							// Scanning resumes after the closing marker with no comment open, and
							// its result becomes this call's result.
							if (iEndComment + ConstCls.DEF_COMMENT_END.Length < str.Length)
								bComment	= CommentCheck(ref str, arrayCnt, iEndComment + ConstCls.DEF_COMMENT_END.Length, false);
						}
						else		//閉じるの無ければ次の行から開始
						{
							// With no closing marker the line is cut at the opening marker and the
							// open state is returned, so the following lines go through the branch
							// below.
							str			= str.Substring(0, iStartComment);
							bComment	= true;
						}
					}
				}
			}
			else
			{
				// Inside a block comment everything up to and including the closing marker is
				// blanked; with no closing marker the whole line becomes empty and the comment
				// stays open.
				iEndComment		= str.IndexOf(ConstCls.DEF_COMMENT_END, startIdx);
				if (iEndComment >= 0)
				{
					bComment		= false;

					if (iEndComment + ConstCls.DEF_COMMENT_END.Length < str.Length)
					{
						str	= "".PadRight(iEndComment + ConstCls.DEF_COMMENT_END.Length) + str.Substring(iEndComment + ConstCls.DEF_COMMENT_END.Length);
						bComment	= CommentCheck(ref str, arrayCnt, 0, false);
					}
					else
						str	= "";
				}
				else
					str	= "";
			}

			return bComment;
		}


		/// <summary>
		/// 親クラス から、自クラス の配置状況を決める
		/// </summary>
		void SetStructIdx(CStructData parent, CStructData	curStruct)
		{
			// Gives a new struct or union an empty range, EndIdx one below StartIdx, so its first
			// member starts at StartIdx. Nested, it follows the parent's current end: a parent
			// ending at 7 gives StartIdx 8 and EndIdx 7. At top level the first starts at 0 and
			// later ones take their start from GetStartIdx with the last entry.
			if (parent == null)
			{
				if (ListC.Count == 0)
					curStruct.StartIdx		= 0;
				else
					curStruct.StartIdx		= curStruct.GetStartIdx(ListC.Last());
				curStruct.EndIdx			= curStruct.StartIdx-1;
				return;
			}
			curStruct.StartIdx	= parent.EndIdx+1;
			curStruct.EndIdx	= parent.EndIdx;
		}

		/// <summary>
		/// CstructDataリストに要素を追加。親クラスがnullならグローバル設定
		/// </summary>
		void AddListOrAddChild(CStructData	parent, CStructData curStruct)
		{
			// The child list is created with the first member, so Data stays null for a level
			// without members.
			if (parent == null)
				ListC.Add(curStruct);
			else if (parent.Data == null)
				parent.Data = new List<CStructData>() { curStruct };
			else
				parent.Data.Add(curStruct);
		}

		/// <summary>
		/// 構造体の配列のサイズを調べる
		/// </summary>
		long CheckArray(long arrayCnt, int columnStart, string str, ref CStructData curStruct)
		{
			//何も無ければ1を返す
			long	rtn			= 1;
			// str is the text after the type word and columnStart its column, so reported columns
			// point into the original line. Sets Name, ColCnt, ColSize and Arry_size on curStruct
			// and returns the count, 1 for a plain member. Line comments are dropped first, and an
			// empty remainder means the member has no name.
			string	str2		= Regex.Replace(str, "//.*", "");
			if (str2 == "")
			{
				ListC.Clear();
				throw new EanalyzeException(String.Format(Resources.MSG_ERR_35,
															   arrayCnt+1),
												arrayCnt, columnStart);
			}
			// The name must follow whitespace; group 2 runs to the last closing bracket on the
			// line, so "a[N+1]" gives the expression "N+1".
			Regex	reg			= new Regex(@"\s+(\w+)\s*\[\s*(.*)\]");
			Match	match		= reg.Match(str2);
			try
			{
				//配列の場合
				if (match.Success)
				{
					if (! IsTrueVariable(match.Groups[1].Value))
					{
						ListC.Clear();
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_37,
																		match.Groups[1].Value),
													arrayCnt,
													columnStart + match.Groups[1].Index);

					}
					//値が無ければエラー
					if (match.Groups[2].Length == 0)
					{
						ListC.Clear();
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_20,
															   arrayCnt+1),
												arrayCnt, columnStart + match.Groups[2].Index);
					}
					
					//配列サイズ
					rtn						= GetArrayIndex(arrayCnt, columnStart + match.Groups[2].Index, match.Groups[2].ToString());
					// Counts of zero or less are rejected; GetValue has already truncated
					// fractions, so a result of 0.5 becomes 0 and fails here.
					if (rtn <= 0)
					{
						ListC.Clear();
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_20,
															   arrayCnt+1),
												arrayCnt, columnStart + match.Groups[2].Index);
					}
					curStruct.Name				= match.Groups[1].ToString();
					curStruct.ColCnt				= columnStart + match.Groups[1].Index;
					curStruct.ColSize			= CommonCls.GetLengthCount(match.Groups[1].ToString());
					curStruct.Arry_size			= rtn;
				}
				else
				{
					Regex	reg2	= new Regex(@"\s+(\w+)");
					match			= reg2.Match(str2);
					if (match.Success)
					{
						if (! IsTrueVariable(match.Groups[1].Value))
						{
							ListC.Clear();
							throw new EanalyzeException(String.Format(Resources.MSG_ERR_37,
																			match.Groups[1].Value),
													arrayCnt,
													columnStart + match.Groups[1].Index);
						}

						curStruct.Name				= match.Groups[1].ToString();
						curStruct.ColCnt				= columnStart + match.Groups[1].Index;
						curStruct.ColSize			= CommonCls.GetLengthCount(match.Groups[1].ToString());
						curStruct.Arry_size			= rtn;
					}
					else
					{
						ListC.Clear();
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_35,
															   arrayCnt+1),
												arrayCnt, columnStart);
					}
				}
			}
			catch (FormatException)
			{
				ListC.Clear();
				throw new EanalyzeException(String.Format(Resources.MSG_ERR_21,
															   arrayCnt+1,
															   match.Groups[2].Value),
															arrayCnt,
															columnStart + match.Groups[2].Index);
			}
			return rtn;
		}

		private static bool	IsTrueVariable(string str)
		{
			// Accepts a non-empty word whose first character is not a digit as judged by
			// CommonCls.IsNumber.
			if (str.Length > 0
			&&  !CommonCls.IsNumber(str[0]))
				return true;

			return false;
		}


		/// <summary>
		/// 変数の値を探す
		/// </summary>
		string SearchValueRecursive(long	arrayCnt, int columnStart, List<CStructData> listC,
								List<CAnalyzeVariable> variableList, int variableCnt, long offset)
		{
			// Resolves a member path such as a[2].b to an offset and returns its value as text. At
			// each level the name is matched ignoring case, the index is checked against Arry_size
			// and index times element Length is added; only the last level adds its StartIdx,
			// since nested StartIdx values are already absolute. Example: s[2].x with s of Length
			// 8 and x at StartIdx 4 reads from 16 + 4 = 20.
			int		listNum	= 0;
			// ErrorSearchValue always throws, so dotting into a member with no children stops
			// here.
			if (listC == null)
				ErrorSearchValue(arrayCnt, columnStart, variableList, Resources.MSG_ERR_42);
			//配列の番号、配列の大きさ、子クラスの大きさから、探索位置を割り出す
			for(; listNum < listC.Count; ++listNum)
			{
				if (listC[listNum].Name.ToUpper() == variableList[variableCnt].Name.ToUpper())
				{
					if (listC[listNum].Arry_size <= variableList[variableCnt].Index)
					{
						throw new EanalyzeException(string.Format(Resources.MSG_ERR_40,
																variableList[variableCnt].Name, variableList[variableCnt].Index, listC[listNum].Name, listC[listNum].Arry_size),
													arrayCnt,
													columnStart);
					}
					offset		+= listC[listNum].Length * variableList[variableCnt].Index;

					++variableCnt;
					//一番下位変数なら
					if (variableCnt >= variableList.Count)
					{
						offset	+= listC[listNum].StartIdx;
						break;
					}
					return SearchValueRecursive(arrayCnt, columnStart, listC[listNum].Data,
									variableList, variableCnt, offset);
				}
			}
			// Reached when some level had no matching name; the path is reported as typed.
			if (variableCnt != variableList.Count)
			{
				ErrorSearchValue(arrayCnt, columnStart, variableList, Resources.MSG_ERR_42);
			}
			// After the break listNum still points at the matched member, whose Length says how
			// many bytes to read.
			byte[]	bData	= _BinData.GetBinaryValue(offset, listC[listNum].Length);
			if (bData == null)
			{
				ErrorSearchValue(arrayCnt, columnStart, variableList, Resources.MSG_ERR_36);
			}

			// The member's type turns the bytes into text using the analysis byte order; that text
			// is spliced into the expression.
			return listC[listNum].DataType.GetStringFromBytes(bData, _Endian);
		}

		static void ErrorSearchValue(long arrayCnt, int columnStart, List<CAnalyzeVariable> variableList, string errorMsg)
		{
			// Rebuilds the path as typed, parts joined by dots with [index] where brackets were
			// used, and always throws it inside errorMsg.
			StringBuilder	strSearch	= new StringBuilder();
			for(int i = 0; i < variableList.Count; ++i)
			{
				String	str		= variableList[i].Name;
				if (i != 0)
					str		= "." + str;
				if (variableList[i].Kakko)
					str		= str + "[" + variableList[i].Index + "]";
				strSearch.Append(str);
			}
			throw new EanalyzeException(string.Format(errorMsg, strSearch.ToString()),
																arrayCnt,
																columnStart);
		}

		string SearchValue(long arrayCnt, int columnStart, string str, List<CAnalyzeVariable> variableList)
		{
			int	variableCnt = 0;
			long	offset		= 0;
			// The lookup starts at the top-level list with offset 0.
			return SearchValueRecursive(arrayCnt, columnStart, ListC, variableList, variableCnt, offset);
		}


		/// <summary>
		/// 式を評価して値を求める
		/// </summary>
		long	GetValue(long arrayCnt, int columnStart, string str, ref int strIndex, List<CAnalyzeVariable> variableList, ref StringBuilder operatorStr, EN_VARIABLE enValue)
		{
			// Rewrites the expression from strIndex into operatorStr: digits and operators are
			// copied, hex becomes decimal and member paths become the values read from the binary;
			// the result comes from DataTable.Compute, truncated to long. enValue sets the mode:
			// EN_NONE for a whole expression, EN_INDEX inside brackets, where a closing bracket
			// ends the call with strIndex just before it, and EN_SUB_VALUE after a dot, where only
			// the next name is collected and 0 returned.
			long	rtn			= 0;
			if (operatorStr == null)
				operatorStr				= new StringBuilder();
			int		i;
			while (strIndex < str.Length)
			{
				if (CommonCls.IsTrueFirstOfVariable(str[strIndex]))
				{
					CAnalyzeVariable	variable	= new CAnalyzeVariable(str[strIndex]);
					if (variableList == null)
						variableList			= new List<CAnalyzeVariable>();
					variableList.Add(variable);
					bool	bKakko				= false;
					// Reads the rest of the name; an operator ends it one step back so the
					// ++strIndex at loop end lands on the operator.
					for(i = strIndex + 1; i < str.Length; i++)
					{
						if (CommonCls.IsOperator(str[i]))
						{
							--i;
							break;
						}
						else if (str[i] == '[')
						{
							// The bracket contents are evaluated by a nested call in index mode,
							// which stops just before the closing bracket; the next step of this
							// loop then meets that bracket below.
							int		index				= i + 1;
							StringBuilder	l_str	= null;
							CAnalyzeVariable	l_var	= variableList.Last();
							l_var.Index	= variableList.Last().Index + GetValue(arrayCnt, columnStart, str, ref index, null, ref l_str, EN_VARIABLE.EN_INDEX);
							l_var.Kakko			= true;
							i					= index;
							bKakko	= true;
						}
						else if (str[i] == '.')
						{
							// After a dot, a nested call appends the next path part to the same
							// variableList and moves past it; the whole path is resolved once,
							// below.
							int	sIndex	= i + 1 ;
							GetValue(arrayCnt, columnStart, str, ref sIndex, variableList, ref operatorStr, EN_VARIABLE.EN_SUB_VALUE);
							i		= sIndex;
							break;
						}
						else if (str[i] == ']')
						{
							// A closing bracket ends this name; if a dot follows, the next part of
							// the path is read the same way.
							if ((i + 1 < str.Length)
							&& (str[i + 1] == '.'))
							{
								int	sIndex	= i + 2;
								GetValue(arrayCnt, columnStart, str, ref sIndex, variableList, ref operatorStr, EN_VARIABLE.EN_SUB_VALUE);
								i		= sIndex;
							}
							bKakko	= false;
							break;
						}
						else if (str[i] == ' '
						||	 str[i] == ';')
						{
							// Spaces and semicolons inside a name are skipped rather than ending
							// it.
							continue;
						}
						else if (CommonCls.IsSymbol(str[i]))
						{
							throw new EanalyzeException(string.Format(Resources.MSG_ERR_37,
																		str.Substring(0, (i > str.Length) ? str.Length : i+1)),
																	arrayCnt,
																	columnStart);
						}
						else 
						{
							variableList.Last().AddName(str[i]);
						}
					}
					strIndex	= i;
					// Running off the end with a bracket still open is an error.
					if (i >= str.Length)
					{
						if (bKakko)
						{
							throw new EanalyzeException(Resources.MSG_ERR_41,
														arrayCnt,
														columnStart);
						}
					}
					// Nested path calls stop here; only the outermost call resolves the path.
					if (enValue == EN_VARIABLE.EN_SUB_VALUE)
						return 0;
					// The resolved text replaces the name in the expression, and the list is
					// emptied for the next member reference.
					string	outV		= SearchValue(arrayCnt, columnStart, str, variableList);
					variableList.Clear();
					operatorStr.Append(outV);
				}
				else
				{
					// After a dot only a name may follow.
					if (enValue == EN_VARIABLE.EN_SUB_VALUE)
					{
						throw new EanalyzeException(string.Format(Resources.MSG_ERR_37,
																		str.Substring(0, (strIndex > str.Length) ? str.Length : strIndex+1)),
															arrayCnt,
															columnStart);
					}

					if (str[strIndex] == '0'
					&&		 strIndex+1 < str.Length)
					{
						if (str[strIndex+1] == 'x'
						||  str[strIndex+1] == 'X')
						{
							// Example: "0x1F+2" appends "31" and leaves strIndex on "+", and
							// continue skips the ++ at loop end; "0x" with no hex digit after it
							// is an error.
							for(i = strIndex + 2; i < str.Length; i++)
							{
								if (CommonCls.IsNumber(str[i]))
									continue;
								else if ('a' <= str[i] && str[i] <= 'f')
									continue;
								else if ('A' <= str[i] && str[i] <= 'F')
									continue;
								else if (i == strIndex + 2)
								{
									throw new EanalyzeException(Resources.MSG_ERR_38,
									                            arrayCnt,
									                            columnStart);
								}
								break;
							}

							UInt64	v = UInt64.Parse(str.Substring(strIndex+2, i-strIndex-2), System.Globalization.NumberStyles.HexNumber);
							operatorStr.Append(v.ToString());
							strIndex	= i;
							continue;
						}
					}
					if (CommonCls.IsNumber(str[strIndex]))
					{
						for(i = strIndex + 1; i < str.Length; i++)
						{
							if (!CommonCls.IsNumber(str[i]))
								break;
						}
						operatorStr.Append(str.Substring(strIndex, i - strIndex));
						// strIndex is left on the last digit so the ++ at loop end moves to the
						// next character.
						strIndex	= i-1;
					}
					else if (CommonCls.IsOperator(str[strIndex]) 
						|| str[strIndex] == ' ')
					{
						operatorStr.Append(str.Substring(strIndex, 1));
					}
					else if (str[strIndex] == ']')
					{
						// A closing bracket is valid only inside an index; stepping back lets the
						// caller's loop see the bracket.
						if (enValue == EN_VARIABLE.EN_NONE)
						{
							throw new EanalyzeException(Resources.MSG_ERR_39,
							                            arrayCnt,
														columnStart);
						}
						--strIndex;
						break;
					}
					else
					{
						throw new EanalyzeException(string.Format(Resources.MSG_ERR_37,
																	str.Substring(0, (strIndex > str.Length) ? str.Length : strIndex+1)),
																arrayCnt,
																columnStart);
					}
				}
				++strIndex;
			}
			DataTable	dt	= new DataTable();
			// The result is parsed as a double and cast to long, which truncates toward zero:
			// "7/2" is computed as "1.0*7/2" = 3.5 and yields 3.
			string	str2	= "1.0*" + operatorStr.ToString();
			string	val		= dt.Compute(str2, "").ToString();
			if (val != null)
			{
				rtn				+= (long)double.Parse(val);
			}
			return rtn;
		}


		/// <summary>
		/// 繰り返し回数を探す
		/// </summary>
		long	GetArrayIndex(long arrayCnt, int columnStart, string str)
		{
			// Evaluates a whole expression from its start in top-level mode with a fresh buffer;
			// parse and evaluation failures become an analysis error for the line after ListC is
			// cleared.
			long	rtn			= 0;
			try
			{
				int	sIndex		= 0;
				StringBuilder	l_str	= null;
				rtn				= GetValue(arrayCnt, columnStart, str, ref sIndex, null, ref l_str, EN_VARIABLE.EN_NONE);
			}
			catch (FormatException)
			{
				ListC.Clear();
				throw new EanalyzeException(String.Format(Resources.MSG_ERR_25,
															   arrayCnt+1,
															   str),
												arrayCnt, columnStart);
			}
			catch (System.Data.EvaluateException)
			{
				ListC.Clear();
				throw new EanalyzeException(string.Format(Resources.MSG_ERR_21,
															   arrayCnt+1,
															   str),
									arrayCnt, columnStart);
			}

			return rtn;
		}


		public bool GetCData(long lineCnt, long columnCnt, ref CStructData rtnData, ref List<CSelectUnion> rtnSelectUnion)
		{
			// Finds the drawable entry declared on lineCnt and fills rtnSelectUnion with the
			// union-to-member choices on the way to it, outermost first.
			rtnSelectUnion.Clear();
			return	RecursiveGetCData(lineCnt, columnCnt, ListC, ref rtnData, null, ref rtnSelectUnion);
		}

		private static bool RecursiveGetCData(long lineCnt, long columnCnt, List<CStructData> listData,
												ref CStructData rtnData, CStructData parentData,
												ref List<CSelectUnion> rtnSelectUnion)
		{
			bool	bRtn			= false;
			foreach(CStructData cData in listData)
			{
				if (cData.LineCnt == lineCnt)
				{
					if (cData.IsDrawMarker == false)
					{
						bRtn	= false;
						break;
					}
					rtnData					= cData;
					bRtn					= true;
					if (parentData == null)
						break;
					if (parentData.DataType.Type != EN_DATA_TYPE.EN_UNION)
						break;

					rtnSelectUnion.Insert(0, new CSelectUnion(parentData.LineCnt, cData.LineCnt));
					break;
				}

				if (cData.Data != null)
				{
					bRtn			= RecursiveGetCData(lineCnt, columnCnt, cData.Data, ref rtnData,
																		cData, ref rtnSelectUnion);
					if (bRtn)
					{
						if (parentData != null)
						{
							if (parentData.DataType.Type == EN_DATA_TYPE.EN_UNION)
								rtnSelectUnion.Insert(0, new CSelectUnion(parentData.LineCnt, cData.LineCnt));
						}
				
						return bRtn;
					}
				}
			}
			return bRtn;
		}


		
		/// <summary>
		/// X86規約の場合（構造体の大きさ） = （メンバーの中で最も大きいもの）
		/// </summary>
		void CalcX86AlignMent(List<CStructData> data, int dataStart, CStructData parent, long parentOffset)
		{
			// Re-lays out data from dataStart in place under x86 rules: each member must sit at a
			// multiple of its alignment, counted from parentOffset, and padding is added before
			// the next member to reach that member's alignment. Structs and unions are handled
			// recursively, then sized from their last or largest member and rounded up to
			// MaxAliment. A member still misaligned when reached, or with zero alignment, is an
			// error.
			long	iTemp;
			long	iPadding;
			long	iParentStartIdx		= 0;
			if (data == null)
				return;
			if (parent != null)
				iParentStartIdx			= parent.StartIdx;
			for(int arrayCnt = dataStart; arrayCnt < data.Count; ++arrayCnt)
			{
				//先頭データ、または親がユニオン型なら、親の開始番地を設定します
				if ((arrayCnt == 0)					//一番最初のデータが入る
				||  (parent != null && parent.DataType.Type == EN_DATA_TYPE.EN_UNION))	//親がユニオン型なら親と同じ番地(ユニオン型はグローバルでありえない)
				{
					// Union members all start at the union's start; the first entry of a list
					// starts at the parent's start, or 0 at top level.
					data[arrayCnt].StartIdx				= iParentStartIdx;
				}
				//親クラスからのオフセットを求める
				long	diff				= data[arrayCnt].StartIdx - parentOffset;
				// diff is counted from parentOffset, which stays the outermost struct's start
				// through the recursion, so alignment is checked against that struct rather than
				// the file offset.
				if (data[arrayCnt].DataType.IsStructOrUnion())
				{
					//親からのアライメントと、子供のアライメントが合わないならエラーを吐く
					if (data[arrayCnt].MaxAliment == 0
					||	(diff % data[arrayCnt].MaxAliment) != 0)
					{
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_26,
																	data[arrayCnt].LineCnt + 1),
							data[arrayCnt].LineCnt, (int)data[arrayCnt].ColCnt);
					}

					// Members are placed first so the size can be taken from the last one for a
					// struct or the largest one for a union.
					if (data[arrayCnt].Data.Count > 0)
					{
						//再帰的に調べる
						CalcX86AlignMent(data[arrayCnt].Data, 0, data[arrayCnt], parentOffset);

						//自分（構造体）のアライメントを計算する
						CStructData	l_cs;
						if (data[arrayCnt].DataType.Type == EN_DATA_TYPE.EN_STRUCT)
							l_cs	= data[arrayCnt].Data.Last();
						else
						{
							l_cs			= data[arrayCnt].Data[0];
							for (int arrayCnt2 = 1; arrayCnt2 < data[arrayCnt].Data.Count; ++arrayCnt2)
							{
								if (data[arrayCnt].Data[arrayCnt2].Length * data[arrayCnt].Data[arrayCnt2].Arry_size > l_cs.Length * l_cs.Arry_size)
									l_cs	= data[arrayCnt].Data[arrayCnt2];
							}
						}

						// Example: MaxAliment 4 and a last member of 1 byte starting 4 bytes in
						// give iTemp 5 and padding 3, so Length is 8.
						iTemp	= l_cs.StartIdx - data[arrayCnt].StartIdx + (l_cs.Length * l_cs.Arry_size);
						iPadding	= (data[arrayCnt].MaxAliment - (iTemp % data[arrayCnt].MaxAliment)) % data[arrayCnt].MaxAliment;
						data[arrayCnt].Length		= iTemp + iPadding;
						// EndIdx spans all instances and already ends on a MaxAliment boundary, so
						// CalcX86Padding below only moves the next sibling to its alignment.
						data[arrayCnt].EndIdx			= data[arrayCnt].StartIdx + data[arrayCnt].Length * data[arrayCnt].Arry_size -1;

						//末尾の構造体に余りがあったらそれも加算する
						CalcX86Padding(data, arrayCnt, false, parentOffset);
					}

				}
				else if (data[arrayCnt].DataType.Type != EN_DATA_TYPE.EN_JMP)
				{
					//親からのアライメントと、子供のアライメントが合わないならエラーを吐く
					if (data[arrayCnt].Length == 0
					||	diff % data[arrayCnt].Length != 0)
					{
						throw new EanalyzeException(String.Format(Resources.MSG_ERR_26,
																	data[arrayCnt].LineCnt + 1),
							data[arrayCnt].LineCnt, (int)data[arrayCnt].ColCnt);
					}
					//バイナリーデータを取得する
					if (data[arrayCnt].DataType.IsStructOrUnion() == false)
					{
						// Offsets are final here, so the bytes are read now. Outside a union,
						// CalcX86Padding then extends EndIdx over the padding and moves the next
						// member; it returns false at the end of the list or before a jump entry,
						// which ends this loop.
						byte[]	binaryValue	= _BinData.GetBinaryValue(data[arrayCnt].StartIdx, data[arrayCnt].Length);
						if (binaryValue != null)
						{
							data[arrayCnt].SetBinaryValue(binaryValue);
						}
					}
					//親クラスがユニオン型であるなら、パディングは計算しない
					if (parent == null
					||	parent.DataType.Type != EN_DATA_TYPE.EN_UNION)
					{
						//パディングを計算し、終了文字があっても持たせる
						if (CalcX86Padding(data, arrayCnt, true, parentOffset) == false)
							break;
					}
				}
			}
		}

		//パディングを計算し、終了文字があっても持たせる
		private static bool	CalcX86Padding(List<CStructData> data, int curIdx, bool bChangeEndIdx, long parentOffset)
		{
			// Pads after data[curIdx] so the next entry starts at a multiple of its alignment from
			// parentOffset: MaxAliment for a struct or union, element Length otherwise, with no
			// padding when that is 0. Example: a 1-byte member 1 byte in followed by a 4-byte
			// member gives (1 + 1) % 4 = 2 and padding 2, so the next starts 4 bytes in. With no
			// next entry, or a jump next, it returns false and changes nothing.
			bool	bRtn	= true;
			long		iTemp	= 0;
			long			iPadding	= 0;
			int		nextIdx	= curIdx + 1;
			//最後のデータ、或いは次がJMPなら加算しない
			if (nextIdx == data.Count)
				return false;
			if (data[nextIdx].DataType.Type == EN_DATA_TYPE.EN_JMP)
				return false;
			//親クラスからのオフセットを求める
			long	diff				= data[curIdx].StartIdx - parentOffset;

			//次のデータのアライメントを計算する
			if (data[nextIdx].DataType.IsStructOrUnion())
			{
				if (data[nextIdx].MaxAliment > 0)
				{
					//次のクラスに合わせて、パディングしておく
					iTemp		= (diff + (data[curIdx].Length * data[curIdx].Arry_size)) % data[nextIdx].MaxAliment;
					iPadding	= (data[nextIdx].MaxAliment - iTemp) % data[nextIdx].MaxAliment;
				}
			}
			else
			{
				if (data[nextIdx].Length > 0)
				{
					//次のクラスに合わせて、パディングしておく
					iTemp		= (diff + (data[curIdx].Length * data[curIdx].Arry_size)) % data[nextIdx].Length;
					iPadding	= (data[nextIdx].Length - iTemp) % data[nextIdx].Length;
				}
			}

			// bChangeEndIdx is false for a struct or union, whose EndIdx already covers its
			// rounded size; the next entry's start is set either way.
			long	iLast		= data[curIdx].StartIdx + data[curIdx].Length * data[curIdx].Arry_size + iPadding - 1;
			if (bChangeEndIdx)
				data[curIdx].EndIdx			= iLast;
			//構造体データのStartIdx解釈が間違っているかもしれないので、次データの番地を修正しておく
			data[nextIdx].StartIdx		= iLast + 1;
			return bRtn;
		}


		/// <summary>
		/// そのアドレスが変数A〜Bの中に存在するかを探す
		/// </summary>
		bool		CheckAddressForJMPidx(long jmpIdx, ref int listIdx)
		{
			// Linear scan of top-level entries whose type IsAddr, returning true with listIdx at
			// the first whose inclusive StartIdx to EndIdx range holds jmpIdx; on false listIdx
			// ends equal to ListC.Count.
			listIdx		= 0;
			for(; listIdx < ListC.Count; ++listIdx)
			{
				if (ListC[listIdx].DataType.IsAddr())
				{
					if (ListC[listIdx].StartIdx <= jmpIdx
					&&	ListC[listIdx].EndIdx >= jmpIdx)
					{
						return true;
					}
				}
			}
			return false;
		}


	}
}
