/*
 * Holds one analysed item of the structure text: where its name sits in the text, the byte range
 * it covers, its element length and count, its child items and the bytes read for it. SetIdx
 * derives the range from a start offset, and SetColor hands out marker colour numbers from a
 * counter that the caller passes in.
 */
using System.Collections.Generic;

namespace AnalyzeBin
{
    /// <summary>
    /// 解析した1項目(変数、構造体、ユニオン、JMP)
    /// </summary>
    public class CStructData
    {
        public string Name { get; set; }
        public CDataType DataType { get; set; }
        /// <summary>
        /// 構造体テキストの行、変数名の列と表示幅
        /// </summary>
        public long LineCnt { get; set; }
        public long ColCnt { get; set; }
        public long ColSize { get; set; }
        /// <summary>
        /// 開始位置と終了位置(終了位置のバイトを含む)
        /// </summary>
        public long StartIdx { get; set; }
        public long EndIdx { get; set; }
        /// <summary>
        /// 1要素のバイト数
        /// </summary>
        public long Length { get; set; }
        public long Arry_size { get; set; }
        public long MaxAliment { get; set; }
        /// <summary>
        /// 子供の項目(最初の子供までnull)
        /// </summary>
        public List<CStructData> Data { get; set; }
        public byte[] BinaryValue { get; set; }
        public bool IsDrawMarker { get; set; }
        public long Color { get; set; }

        public CStructData(CDataType dataType, long lineCnt)
        {
            Name = "";
            DataType = dataType;
            LineCnt = lineCnt;
            Length = dataType.Length;
            Arry_size = 1;
            MaxAliment = 0;
            Data = null;
            IsDrawMarker = true;
        }

        public void SetIdx(long start)
        {
            StartIdx = start;
            // The end is inclusive. Example: Length 4, Arry_size 3 and start 8 give EndIdx 19, so
            // the next item starts at 20.
            EndIdx = start + Length * Arry_size - 1;
        }

        public long GetStartIdx(CStructData previous)
        {
            // The result depends only on previous, not on this item.
            return previous.EndIdx + 1;
        }

        public void SetBinaryValue(byte[] binaryValue)
        {
            BinaryValue = binaryValue;
        }

        /// <summary>
        /// 色番号を設定して次に進める。ユニオンのメンバーは同じ色(ユニオンの終わりで進める)
        /// </summary>
        public void SetColor(EN_DATA_TYPE parentType, ref long colorNum)
        {
            Color = colorNum;
            // Union members share one colour because they cover the same bytes; the counter moves
            // on only for items outside a union.
            if (parentType != EN_DATA_TYPE.EN_UNION)
            {
                colorNum++;
            }
        }
    }
}
