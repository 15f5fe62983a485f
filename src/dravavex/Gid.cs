using UnityEngine;

namespace dravavex
{
    /// <summary>
    /// 存放游戏中用到的静态常量和数据。
    /// </summary>
    public class Gid
    {
        /// <summary>
        /// Values not referenced in these files; GeG and GCK use the screen codes (cs_*) and the
        /// layer masks below.
        /// </summary>
        public const int b_PASS_OVER = 1;

        public const int b_FAIL_OVER = 2;

        public const int b_START_OVER = 3;

        public const int b_FIRE_OVER = 4;

        // Other State
        /// <summary>
        /// 当前界面为游戏画面。
        /// </summary>
        public const byte cs_NONE = 1;

        public const byte cs_START_OVER = 2;

        /// <summary>
        /// 当前界面为Help界面。
        /// </summary>
        public const byte cs_HELP_OVER = 3;

        /// <summary>
        /// 当前界面为设置界面。
        /// </summary>
        public const byte cs_SET_OVER = 4;

        public const byte cs_PASS_OVER = 5;

        public const byte cs_FAIL_OVER = 6;

        /// <summary>
        /// 当前界面为暂停界面。
        /// </summary>
        public const byte cs_PAUSE = 7;

        /// <summary>
        /// 当前界面为对话界面。
        /// </summary>
        public const byte cs_DIALOG = 8;

        public const byte cs_BACK_FRONT = 9;

        public const byte c_ACTIVTE = 1;

        public const byte c_ACTIVTE_ON = 2;

        public const byte c_READY_ACTIVTE = 3;

        public const byte c_ACTIVTE_OVER = 4;

        // Window Mask
        public const int b_CLOSE_NONE = 0;

        public const int c_OPEN_NONE = 1;

        /// <summary>
        /// NGUI界面层遮罩。
        /// </summary>
        public const int c_OPEN_UI = 32;

        /// <summary>
        /// Pause界面遮罩。
        /// </summary>
        public const int c_OPEN_PAUSE = 2048;

        /// <summary>
        /// Help界面遮罩。
        /// </summary>
        public const int c_OPEN_HELP = 4096;

        /// <summary>
        /// Set界面遮罩。
        /// </summary>
        public const int d_OPEN_SET = 8192;

        /// <summary>
        /// Dialog界面遮罩。
        /// </summary>
        public const int c_OPEN_DIALOG = 32768;

        public const int b_OPEN_PASS = 65536;

        public const int b_OPEN_FAIL = 131072;

        /// <summary>
        /// 武士刀类型，用于切换武士刀。
        /// </summary>
        public static readonly string[] strW = new string[] { "sword_01", "sword_02", "sword_03", "sword_04", "sword_05", "sword_06", "sword_07", "sword_08", "sword_09", "sword_10", "sword_11" };
        
        /// <summary>
        /// 游戏数据编码中数字位的填充字符。
        /// </summary>
        public static readonly string[] cut = new string[] { "6789rstu", "1234KLMN", "3456bcde" };

        /// <summary>
        /// 游戏数据编码中首尾的填充字符。
        /// </summary>
        public static readonly string[] fill = new string[] { "3456VWXYklmn", "6789DEFGtuvw", "1234BCDEpqrs" };
    }
}
