using Mirai.Common.Util;

namespace Mirai.Common.Graphics
{
    /// <summary>
    /// 文字列描画用エントリ
    /// </summary>
    public class TextRenderingEntry
    {
        /// <summary>
        /// 表示するかどうか
        /// </summary>
        public bool Visible;
        /// <summary>
        /// 描画する文字列
        /// </summary>
        public string Text;
        /// <summary>
        /// 描画する場所
        /// </summary>
        public PointF Location;
        /// <summary>
        /// 描画するテキストの横幅
        /// </summary>
        public float Width;
        /// <summary>
        /// 文字列の描画位置に対する画面上の固定点を表す列挙体
        /// </summary>
        public TextRenderingAnchor Anchor;
        /// <summary>
        /// 文字列の描画位置を表す列挙体
        /// </summary>
        public TextRenderingAlign Align;
        /// <summary>
        /// 赤成分（0.0-1.0）
        /// </summary>
        public float Red;
        /// <summary>
        /// 緑成分（0.0-1.0）
        /// </summary>
        public float Green;
        /// <summary>
        /// 青成分（0.0-1.0）
        /// </summary>
        public float Blue;
        /// <summary>
        /// アルファ成分（0.0-1.0）
        /// </summary>
        public float Alpha;
        /// <summary>
        /// 文字の大きさ
        /// </summary>
        public float Size;
        /// <summary>
        /// 行間
        /// </summary>
        public float LineHeight;
        /// <summary>
        /// TextRenderingEntryのインスタンスの初期化を行います。
        /// </summary>
        /// <param name="text">描画する文字列</param>
        /// <param name="location">描画する場所</param>
        /// <param name="width">描画するテキストの横幅</param>
        /// <param name="anchor">文字列の描画位置に対する画面上の固定点を表す列挙体</param>
        /// <param name="align">文字列の描画位置を表す列挙体</param>
        public TextRenderingEntry(string text, PointF location, float width, TextRenderingAnchor anchor, TextRenderingAlign align)
        {
            // New entries are visible, white, fully opaque, and have size and line height 1.
            // Callers only need to change what differs from these defaults.
            Visible = true;
            Text = text;
            Location = location;
            Width = width;
            Anchor = anchor;
            Align = align;
            // The colour channels are meant to stay within 0.0 to 1.0, and 1.0 on all four gives
            // opaque white.
            Red = 1.0F;
            Green = 1.0F;
            Blue = 1.0F;
            Alpha = 1.0F;
            // Size and LineHeight both start at 1.0, the neutral value.
            Size = 1.0F;
            LineHeight = 1.0F;
        }
    }
}
