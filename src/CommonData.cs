/*
 * Builds a palette of eight solid pens, two units wide, once, freezes them, and hands one out by
 * color number, wrapping past the end of the palette.
 */
using System.Windows.Media;

namespace AnalyzeBin
{
    /// <summary>
    /// データ保存クラス。解析した項目の色のペンを持つ
    /// </summary>
    public class CommonData
    {
        private readonly Pen[] _Pens;

        public CommonData()
        {
            Color[] colors = { Colors.Red, Colors.Blue, Colors.Green, Colors.DarkOrange, Colors.Purple, Colors.Brown, Colors.DeepPink, Colors.Teal };
            _Pens = new Pen[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                _Pens[i] = new Pen(new SolidColorBrush(colors[i]), 2);
                // A frozen pen can no longer be changed, so the same object can be handed out for
                // every drawing.
                _Pens[i].Freeze();
            }
        }

        /// <summary>
        /// 色番号のペン(パレットを繰り返す)
        /// </summary>
        public Pen GetPen(long color)
        {
            // Color 9 gives 9 % 8 = 1, the blue pen, so analyzed items past the eighth reuse the
            // palette's colors.
            return _Pens[color % _Pens.Length];
        }
    }
}
