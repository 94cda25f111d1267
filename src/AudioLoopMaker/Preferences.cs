using System.Drawing;

namespace AudioLoopMaker
{
    /// <summary>
    /// 環境設定情報
    /// </summary>
    public class Preferences
    {
        #region PublicProperty

        /// <summary>
        /// 繰り返し再生の設定
        /// </summary>
        public Loop Loop { get; set; }

        /// <summary>
        /// インデックス（初期値）
        /// </summary>
        public string Suffix { get; set; } = "_l";

        /// <summary>
        /// インデックスを付ける
        /// </summary>
        public bool AddSuffix { get; set; }

        /// <summary>
        /// ファイル名をタイトルに表示する
        /// </summary>
        public bool ShowFileNameInTitle { get; set; } = true;

        /// <summary>
        /// バージョン更新を通知する
        /// </summary>
        public bool NotifyUpdate { get; set; } = true;

        /// <summary>
        /// ウィンドウのサイズ
        /// </summary>
        public Size WindowSize { get; set; } = new Size(640, 480);

        #endregion
    }
}
