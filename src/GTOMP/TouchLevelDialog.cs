using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Text;
using System.Windows.Forms;

using NoritakeUSBCOM;
using JaltaNex;

namespace GTOMP
{
    public partial class TouchLevelDialog : Form
    {
        public string SR = ""; // 本プログラムを呼び出した親プログラム ""、"GTCP"、"GTVP"、"GT800PA"
        /// <summary>
        /// Filled by updateCommPort from the device name list; being static, it is shared by every
        /// instance of the form.
        /// </summary>
        private static string[] comPorts = new string[] { };

        /// <summary>
        /// Indexed [column, row] after redraw has applied the read directions, so index 0 is always
        /// the same physical edge whatever order the device sends.
        /// </summary>
        private int[,] dv;      // 表示データ配列
        /// <summary>
        /// Holds dv multiplied by ky; the plot interpolates heights from this array, while the text
        /// dump prints dv.
        /// </summary>
        private int[,] dvd;     // 表示高さ配列

        private int x;          // グラフデータ配列の水平方向ドット数（グラフ最大表示領域）
        private int y;          // グラフデータ配列の垂直方向ドット数（グラフ最大表示領域）
        private int actx;       // グラフ実表示水平方向ドット数
        private int acty;       // グラフ実表示垂直方向ドット数

        public int invert_x;    // スクリーンタッチ上下左右反転フラグ 水平方向反転
        public int invert_y;    // スクリーンタッチ上下左右反転フラグ 垂直方向反転

        /// <summary>
        /// redraw takes it modulo 10000 after each dump, so it stays at four digits.
        /// </summary>
        private int logSerialNo;// ログファイルの書き込み回数SerialNo（0000～9999）
        /// <summary>
        /// Projection constants for the hidden-line plot; Load sets all of them before the first
        /// redraw.
        /// </summary>
        public double Hidden_dlx;
        public double Hidden_alpha;
        public double Hidden_beta;
        public double Hidden_dx;
        public double Hidden_dy;
        public double Hidden_dxCosA;
        public double Hidden_dyCosB;
        public double Hidden_dxSinA;
        public double Hidden_dySinB;
        public double Hidden_Xlen;
        public double Hidden_Ylen;
        public double Hidden_dlxTanA;
        public double Hidden_dlxTanB;
        public int Hidden_NR;
        /// <summary>
        /// Upper and lower horizon per plot column for Hidden_Draw. Hidden_NR works out to 1310
        /// with the constants in Load, so 4000 entries leave room.
        /// </summary>
        public double[] YMax = new double[4000];
        public double[] YMin = new double[4000];
        /// <summary>
        /// Built by window in Load and assigned to g before drawing.
        /// </summary>
        public Matrix matrix = new Matrix();
        /// <summary>
        /// The last point handed to Hidden_Draw, which becomes the start of the next segment it
        /// draws.
        /// </summary>
        public double beforX;
        public double beforY;

        /// <summary>
        /// An empty appPath or snapshotPath marks the folder as unavailable; saveSnapShot refuses
        /// to write in that case.
        /// </summary>
        private string appPath; // アプリケーションの実行フォルダのパス
        private string snapshotPath;// スナップショット保存フォルダのパス

        /// <summary>
        /// A Windows Forms timer, so redraw and its blocking serial reads run on the UI thread.
        /// </summary>
        private Timer t1;

        /// <summary>
        /// Set from the data-area reply in updateStatus: the offset of the visible area, its size
        /// and the total grid size that the device sends, per axis.
        /// </summary>
        private int d_xoff, d_yoff, d_x, d_y, d_xttl, d_yttl;
        private int d_x_dir, d_y_dir; // データ読み出し方向（コネクタ側から左 1：右 -1）
        /// <summary>
        /// Replaced by a new object on every exchange; FormClosing disposes whatever object it
        /// holds last.
        /// </summary>
        private CommunicationPort com;
        private GT1P GT;
        private Graphics g;
        private BufferedGraphicsContext currentcontext;
        private BufferedGraphics myBuffer;
        private Assembly myAssembly;
        /// <summary>
        /// The last peak divided by 8, drawn as the red mark on the scale.
        /// </summary>
        private int oldPeak = 0;
        private int ky;         // 表示基準高さ
        /// <summary>
        /// button2_Click sets it to the byte it has just written; until then it stays at -1.
        /// </summary>
        internal int threshold = -1; // 変更前のスレッショルド値を保持する。
        /// <summary>
        /// Chosen in checkBoxRecord_CheckedChanged; redraw appends each dump to it while recording
        /// is on.
        /// </summary>
        private string recordFileName = "";     // タッチデータログの記録ファイル名を保持する
        /// <summary>
        /// TouchLevelDialog_Move applies it only while the form is on the screen held in scrn.
        /// </summary>
        internal double opa = 1; // 透明度 1～0(不透明)
        internal Screen scrn;   // ウィンドウを表示するモニター情報

        /// <summary>
        /// GT is created once here; updateStatus later sets its X and Y from the reported size, and
        /// redraw's text dump reads them.
        /// </summary>
        public TouchLevelDialog()
        {
            InitializeComponent();
            GT = new JaltaNex.GT1P();
        }

        /// <summary>
        /// Prepares the paths, the arrays, the projection and the timer, then queries the device if
        /// a port name is already present.
        /// </summary>
        private void TouchLevelDialog_Load(object sender, EventArgs e)
        {
            // 実行フォルダのパスを取得
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            appPath = Path.GetDirectoryName(myAssembly.Location);
            // Built before the existence check so that both paths can be cleared together if the
            // folder is unusable.
            snapshotPath = appPath +"\\snapshot"; // スナップショットフォルダへのパスを保持する。
            // フォルダの存在の有無をチェック
            if (!Directory.Exists(appPath))
            {   // GT900Zのプログラムから実行(作業フォルダ)する場合はappPathになにも入れない
                appPath = "";
                snapshotPath = "";
            }
            else
            {   // GT900Zの実行フォルダがあった場合、その下にスナップショットフォルダを生成する
                if (!Directory.Exists(snapshotPath))
                {
                    try
                    {
                        Directory.CreateDirectory(snapshotPath);
                    }
                    catch
                    {
                        MessageBox.Show("Fail to create a snapshot folder.");
                        // A failed creation falls back to the same empty paths as a missing
                        // application folder, so snapshots are refused later with a message.
                        appPath = "";
                        snapshotPath = "";
                    }
                }
            }
            logSerialNo = 0;
            // redraw writes dv up to index d_xttl-1 and d_yttl-1, so the totals the device reports
            // must fit in 41 by 26.
            x = 41; y = 26;
            actx = 41; acty = 26;
            dv = new int[x, y];
            dvd = new int[x, y];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    dv[i, j] = 0;
                }
            }
            // 陰線処理用パラメータの設定
            Hidden_dlx = 0.2;
            // alpha tilts the column axis by 15 degrees and beta tilts the row axis by 22.5
            // degrees; both are given in radians.
            Hidden_alpha = 15 * Math.PI / 180;
            Hidden_beta = 22.5 * Math.PI / 180;
            Hidden_dx = 1.4;
            Hidden_dy = 1.4;
            Hidden_dxCosA = Hidden_dx * Math.Cos(Hidden_alpha);
            Hidden_dyCosB = Hidden_dx * Math.Cos(Hidden_beta);
            Hidden_dxSinA = Hidden_dx * Math.Sin(Hidden_alpha);
            Hidden_dySinB = Hidden_dx * Math.Sin(Hidden_beta);
            // The ground extents of 99 steps. Xlen is 99*1.4*cos 15 ≈ 133.9 and Ylen is 99*1.4*cos
            // 22.5 ≈ 128.0.
            Hidden_Xlen = 99 * Hidden_dxCosA;
            Hidden_Ylen = 99 * Hidden_dyCosB;
            Hidden_dlxTanA = Hidden_dlx * Math.Tan(Hidden_alpha);
            Hidden_dlxTanB = Hidden_dlx * Math.Tan(Hidden_beta);
            // The number of dlx-wide plot columns across both extents: (133.9+128.0)/0.2 ≈ 1309.6,
            // truncated to 1309, plus 1 gives 1310. YMax and YMin are reset over this range.
            Hidden_NR = (int)((Hidden_Xlen + Hidden_Ylen) / Hidden_dlx) + 1;
            // Y2 is below Y1, so the vertical scale is negative and the axis is flipped. With a
            // 517 by 510 client area the scales are 517/700 ≈ 0.739 and 510/(60-600) ≈ -0.944.
            window(-100, 600, 600, 60);
            t1 = new Timer();
            t1.Enabled = false;
            t1.Interval = 300;
            t1.Tick += new EventHandler(t1_tick);
            // comboBox1 is public, so the caller can fill in a port name before the form loads; if
            // it is empty, the timer stays off until a port is picked.
            if (comboBox1.Text.Trim() == "") { return; }
            updateStatus();
            // This also runs when updateStatus has failed and cleared the name; the ticks then
            // return at once in redraw.
            t1.Enabled = true;
        }

        /// <summary>
        /// Reads the threshold from the device into the track bar. If any read or write throws, the
        /// port name is cleared and the track bar is left unchanged.
        /// </summary>
        private void updateThreshold()
        {   // スレッショルドを読み出す
            try
            {
                com = new NoritakeUSBCOM.CommunicationPort(comboBox1.Text.Trim(), 38400, System.IO.Ports.Parity.None);
            }
            catch  // COMポートの指定が不正な場合は例外処理される
            {
                comboBox1.Text = "";
                return;
            }
            com.Open();
            if (!com.IsOpen) { comboBox1.Text = ""; com.Dispose(); return; }
            com.ReadTimeout = 100;
            int c;
            try
            {
                // スレッショルド読み出し
                byte[] wd = { 0x1F, 0x28, (byte)'e', 0x40, 0x73 };
                com.Write(wd, 0, 5);
                // The reply is four bytes, and only the last is kept as the threshold.
                c = com.ReadByte();
                c = com.ReadByte();
                c = com.ReadByte();
                c = com.ReadByte();
                // Clamped to the track bar's 0 to 255 range, because assigning an out-of-range
                // Value to a TrackBar throws.
                c = Math.Max(c, trackBar1.Minimum);
                c = Math.Min(c, trackBar1.Maximum);
                // Setting Value fires trackBar1_ValueChanged, which copies the number into
                // textBoxTh.
                trackBar1.Value = c;
            }
            catch
            {
                comboBox1.Text = "";
            }
            com.Close();
            com.Dispose();
        }

        /// <summary>
        /// Sends a series of status queries and builds the status-bar text from the replies. Each
        /// reply starts with three bytes that are skipped. The method then reads the threshold and
        /// the data-area layout, and starts the timer only if every step succeeds.
        /// </summary>
        private void updateStatus()
        {   // ディスプレイのステータスの取得、表示データエリアの取得
            try
            {
                com = new NoritakeUSBCOM.CommunicationPort(comboBox1.Text.Trim(), 38400, System.IO.Ports.Parity.None);
            }
            catch  // COMポートの指定が不正な場合は例外処理される
            {
                t1.Enabled = false;
                comboBox1.Text = "";
                return;
            }
            com.Open();
            if (!com.IsOpen) { t1.Enabled = false; comboBox1.Text = ""; com.Dispose(); return; }
            com.ReadTimeout = 100;
            try
            {
                // ディスプレイのステータスの取得
                int ls;
                byte[] sd = GT.productStatusSend(GT1P.ProductStatusItem.Boot, out ls);
                com.Write(sd, 0, ls);
                int b;
                char c;
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                // The four reply characters are appended one by one; Convert.ToChar turns each
                // byte into a character.
                toolStripStatusLabel2.Text = "B:"
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte());
                sd = GT.productStatusSend(GT1P.ProductStatusItem.Firmware, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text
                    + " F:"
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte());
                sd = GT.productStatusSend(GT1P.ProductStatusItem.ProductType, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " "
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte()) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte());
                sd = GT.productStatusSend(GT1P.ProductStatusItem.DisplayPic_X, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " "
                    + (c = Convert.ToChar(b = com.ReadByte())) + Convert.ToChar(b = com.ReadByte())
                    + Convert.ToChar(b = com.ReadByte());
                // c is the first digit of the width. When it is '1', the width has a fourth digit
                // (1024 or 1280), and the following height reply is also read with a fourth
                // character, giving texts such as "1024x0600".
                if (c == '1') toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + Convert.ToChar(com.ReadByte());
                sd = GT.productStatusSend(GT1P.ProductStatusItem.DisplayPic_Y, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text
                    + "x" + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte());
                if (c == '1') toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + Convert.ToChar(com.ReadByte());
                // The device size is matched on the end of the status text; any other ending falls
                // back to 800 by 480.
                if (toolStripStatusLabel2.Text.EndsWith(" 1024x0600")) { GT.X = 1024; GT.Y = 600; }
                else if (toolStripStatusLabel2.Text.EndsWith(" 1280x0800")) { GT.X = 1280; GT.Y = 800; }
                else { GT.X = 800; GT.Y = 480; }
                sd = GT.productStatusSend(GT1P.ProductStatusItem.TouchSettingPackageName, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text
                    + " Pack:" + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte())
                    + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte())
                    + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte())
                    + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte());
                sd = GT.productStatusSend(GT1P.ProductStatusItem.TouchSettingPackageID, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text
                    + " ID:" + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte()) + Convert.ToChar(com.ReadByte());
                sd = GT.productStatusSend(GT1P.ProductStatusItem.TouchGainValue_current, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " G:" + com.ReadByte().ToString();
                sd = GT.productStatusSend(GT1P.ProductStatusItem.TouchThreshold_current, out ls);
                com.Write(sd, 0, ls);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                toolStripStatusLabel2.Text = toolStripStatusLabel2.Text + " Th:" + com.ReadByte().ToString();
                // スレッショルド読み出し
                byte[] wd = { 0x1F, 0x28, (byte)'e', 0x40, (byte)'s' };
                com.Write(wd, 0, 5);
                b = com.ReadByte();
                b = com.ReadByte();
                b = com.ReadByte();
                b = com.ReadByte();
                b = Math.Max(b, trackBar1.Minimum);
                b = Math.Min(b, trackBar1.Maximum);
                trackBar1.Value = b;
                // 表示データエリアの取得
                byte[] od = { 0x1F, 0x28, (byte)'e', 0x40, (byte)'t' };
                com.Write(od, 0, 5);
                b = com.ReadByte(); b = com.ReadByte(); b = com.ReadByte();
                // The six layout bytes arrive in the order x offset, y offset, x size, y size, x
                // total, y total.
                d_xoff = com.ReadByte(); d_yoff = com.ReadByte();
                d_x = com.ReadByte(); d_y = com.ReadByte();
                d_xttl = com.ReadByte(); d_yttl = com.ReadByte();
                // A size byte above 127 encodes a reversed axis. 256 minus the byte gives the
                // count, and the offset is mirrored against the total. Example: byte 227 gives 29
                // columns; with a total of 41 and an offset of 4, the offset becomes 41-29-4 = 8.
                if (d_x > 127)
                {
                    d_x = 256 - d_x;
                    d_x_dir = -1;
                    d_xoff = d_xttl - d_x - d_xoff;
                }
                else
                {
                    d_x_dir = 1;
                }
                // With invert_y set to 1, the reported row count is replaced by 13, which is below
                // 128, so the rows are then read in forward order.
                if (invert_y == 1)
                {
                    d_y = 0x0d; // ＧＴ１１用固定値で取得できるとき
                }
                if (d_y > 127)
                {
                    d_y = 256 - d_y;
                    if (invert_y == 1) d_y_dir = 1; // ＧＴ１１で上下反転タッチするとき
                    else d_y_dir = -1;
                    d_yoff = d_yttl - d_y - d_yoff;
                }
                else
                {
                    d_y_dir = 1;
                }
                // The timer is enabled only here, after the last byte of the layout has been read.
                t1.Enabled = true;
            }
            catch
            {
                t1.Enabled = false;
                comboBox1.Text = "";
            }
            // Runs whether the queries succeeded or failed. FormClosing writes a different
            // four-byte command when SR is GTVP or GT1P.
            if (SR == "GTVP")
            {   // GTVPの場合、ここでHIDを停止してタッチツールを使用できるようにする。
                // ＧＴのHIDサービスを停止する
                byte[] hid = { 0x1F, 0x50, 0x22, 0x00 };
                com.Write(hid, 0, 4);
            }
            com.Close();
            com.Dispose();
        }

        /// <summary>
        /// A temporary port object on COM0 is created only so that GetDeviceNames can be called;
        /// the list replaces all items in the combo box.
        /// </summary>
        private void updateCommPort()
        {   //PCのIDリストを更新してコンボボックスにセット
            CommunicationPort com = new CommunicationPort("COM0", 38400, System.IO.Ports.Parity.None);
            comboBox1.Items.Clear();
            comPorts = com.GetDeviceNames();
            comboBox1.Items.AddRange(comPorts);
            com.Dispose();
        }

        private void t1_tick(object sender, EventArgs e)
        {
            redraw();
        }

        /// <summary>
        /// Reads one full frame, redraws the wireframe into a new bitmap, and, when Show Data is
        /// checked, prints the visible part of the grid and optionally logs it.
        /// </summary>
        private void redraw()
        {   // タッチデータの取得と再描画
            int peak = 0;
            // ky is reset to 1 on every call, so dvd always equals dv.
            ky = 1; // 1:データ値をそのまま
            if (comboBox1.Text.Trim() == "") { return; }
            // COMポートのオープン
            try
            {
                com = new NoritakeUSBCOM.CommunicationPort(comboBox1.Text.Trim(), 38400, System.IO.Ports.Parity.None);
            }
            catch  // COMポートの指定が不正な場合は例外処理される
            {
                comboBox1.Text = "";
                return;
            }
            com.Open();
            if (!com.IsOpen) { comboBox1.Text = ""; com.Dispose(); return; }
            byte[] wd = { 0x1F, 0x4B, 0x70, 0xDB };
            // データの取得
            try
            {
                com.Write(wd, 0, 4);
                int b;
                // Bytes are discarded until a 'D' arrives; the seven bytes after it are also
                // skipped before the level data starts.
                do
                {
                    b = com.ReadByte();
                } while ((char)b != 'D');

                com.ReadByte(); com.ReadByte(); com.ReadByte(); com.ReadByte(); com.ReadByte(); com.ReadByte(); com.ReadByte();
                // Values arrive column by column (k is the inner loop), d_xttl by d_yttl in all,
                // each one two bytes with the low byte first. With d_x_dir -1 and d_xttl 41, the
                // first column read (j 0) is stored at index 40.
                for (int j = 0; j < d_xttl; j++)
                {
                    int dp;
                    dp = j;
                    if (d_x_dir < 0) dp = d_xttl - j - 1;
                    for (int k = 0; k < d_yttl; k++)
                    {
                        int dp2;
                        dp2 = k;
                        if (d_y_dir < 0) dp2 = d_yttl - k - 1;
                        dv[dp, dp2] = com.ReadByte() + (com.ReadByte() << 8);
                        // Converts to signed 16-bit: 0xFFF6 (65526) becomes -10.
                        if (dv[dp, dp2] >= 0x8000) { dv[dp, dp2] = dv[dp, dp2] - 0x10000; }
                        // peak starts at 0, so a frame with only negative levels reports 0.
                        peak = Math.Max(peak, dv[dp, dp2]);
                        dvd[dp, dp2] = dv[dp, dp2] * ky;
                    }
                }
            }
            catch // COMポートの指定が不正な場合は例外処理される
            {
                comboBox1.Text = "";
                com.Close();
                com.Dispose();
                return;
            }
            com.Close();
            com.Dispose();

            // BufferedGraphicsを使用するためのコード
            // ビットマップ描画用の定義
            Bitmap bmp = new Bitmap((int)(Hidden_GroundX(actx + 1, acty) - Hidden_GroundX(actx, acty) + Hidden_GroundX(actx - 2, 0) + actx) * 8 + 100, 570);
            g = Graphics.FromImage(bmp);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            /* Form.CreateGraphicsのように直接グラフィックスそのものにではなく、一旦ユーザーグラフィックに書き込む */
            g.SetClip(new Rectangle(0, 0, 600, 600));
            //グラフィックスコンテキストを作成 
            currentcontext = BufferedGraphicsManager.Current;

            //バッファを作成 
            myBuffer = currentcontext.Allocate(g, new Rectangle(0, 0, 600, 600));

            //ビットマップリソースなどにアクセスする時に使用
            myAssembly = Assembly.GetExecutingAssembly();
            /*全部クリア*/
            myBuffer.Graphics.Clear(Color.White);
            // Set after the buffer has been allocated. The drawing below goes through
            // myBuffer.Graphics with its own mapping of x*8 and 600-y*8.
            g.Transform = matrix;
            Pen pen_nomal = new Pen(Color.Gray, (float)0.02);
            Pen pen_red = new Pen(Color.Red, (float)0.04);
            // Reset for every frame; otherwise the horizons left by the previous frame would hide
            // the new lines.
            for (int j = 0; j < Hidden_NR; j++)
            {
                YMax[j] = -1.0E+20;
                YMin[j] = +1.0E+20;
            }
            double dx = 0, dy = 0;
            bool f;
            // From here on, the plot covers only the visible area reported by updateStatus.
            actx = d_x;
            acty = d_y;
            dx = actx;
            dy = acty;
            // A segment is drawn red once its interpolated level divided by 10 reaches this value.
            // With 50, a level of 500 gives 50, which is not below 50, so the segment is red.
            int cdelta = trackBar1.Value; // 閾値
            // Writing the text fires textBoxTh_TextChanged, which leaves the track bar alone
            // because the values already match.
            textBoxTh.Text = trackBar1.Value.ToString();
            double opy = 1.0; // opyは奥行方向のオフセット（1固定）
            // Rows are drawn front to back so that the floating horizons hide the later, farther
            // lines. f carries the visibility of the previous point, so a segment is drawn only
            // between two consecutive visible points.
            for (int noy = 0; noy < acty; noy++)
            {
                f = false;
                for (int nox = 0; nox < actx - 1; nox++)
                {
                    // Along a column step, the plot index runs from ny1 to ny2 in steps of dlx.
                    // Each step becomes one sample whose height is interpolated linearly between
                    // the two grid values and divided by 80.
                    int ny1 = (int)(0.5 + (Hidden_Ylen + Hidden_GroundX(nox, noy)) / Hidden_dlx);
                    int ny2 = (int)(0.5 + (Hidden_Ylen + Hidden_GroundX(nox + 1, noy)) / Hidden_dlx);
                    for (int ny = ny1; ny <= ny2; ny++)
                    {
                        double dny;
                        dny = ny - ny1;
                        double wkax = (dvd[nox + d_xoff, noy + d_yoff] + (dvd[nox + 1 + d_xoff, noy + d_yoff] - dvd[nox + d_xoff, noy + d_yoff]) * dny * Hidden_dlx / Hidden_dxCosA) / 80;
                        double px = dny * Hidden_dlx + Hidden_GroundX(nox, noy) + dx;
                        double py = dny * Hidden_dlxTanA + Hidden_GroundY(nox, noy) + wkax + dy;
                        Pen pen;
                        if ((dvd[nox + d_xoff, noy + d_yoff] + dny / (ny2 - ny1) * (dvd[nox + 1 + d_xoff, noy + d_yoff] - dvd[nox + d_xoff, noy + d_yoff])) / 10.0 < cdelta) pen = pen_nomal; else pen = pen_red;//20091021
                        // The last sample of every segment except the final one is skipped,
                        // because the next segment starts at the same plot index.
                        if ((nox < actx - 2 && ny < ny2) || nox == actx - 2) f = Hidden_Draw(myBuffer, pen, px + opy, py, ny, f, true);
                    }
                }
                // Draws the lines between row noy and row noy+1 for each column; the last row has
                // no next row and skips this pass. GroundX decreases with the row, so ny counts
                // down.
                for (int nox = 0; nox < actx && noy < acty - 1; nox++)
                {
                    f = false;
                    int ny1 = (int)(0.5 + (Hidden_Ylen + Hidden_GroundX(nox, noy)) / Hidden_dlx);
                    int ny2 = (int)(0.5 + (Hidden_Ylen + Hidden_GroundX(nox, noy + 1)) / Hidden_dlx);
                    for (int ny = ny1; ny >= ny2; ny--)
                    {
                        double dny;
                        dny = ny - ny1;
                        // dny is zero or negative here, so the minus sign turns the difference to
                        // the next row into a positive fraction of the way along the segment.
                        double wkay = (dvd[nox + d_xoff, noy + d_yoff] - (dvd[nox + d_xoff, noy + 1 + d_yoff] - dvd[nox + d_xoff, noy + d_yoff]) * dny * Hidden_dlx / Hidden_dyCosB) / 80;
                        double px2 = dny * Hidden_dlx + Hidden_GroundX(nox, noy) + dx;
                        double py2 = -dny * Hidden_dlxTanB + Hidden_GroundY(nox, noy) + wkay + dy;
                        Pen pen;
                        if ((dvd[nox + d_xoff, noy + d_yoff] + dny / (ny2 - ny1) * (dvd[nox + d_xoff, noy + 1 + d_yoff] - dvd[nox + d_xoff, noy + d_yoff])) / 10.0 < cdelta) pen = pen_nomal; else pen = pen_red;//20091021
                        // The end point is drawn if it is visible, but it does not move the
                        // horizon. The next row's pass over the same plot index sets it instead.
                        f = Hidden_Draw(myBuffer, pen, px2 + opy, py2, ny, f, !(ny == ny2));
                    }
                }
            }
            // Places the vertical scale next to the front corner of the grid.
            int ny0 = (int)(0.5 + (Hidden_Ylen + Hidden_GroundX(actx, acty)) / Hidden_dlx);
            int nyNext = (int)(0.5 + (Hidden_Ylen + Hidden_GroundX(actx + 1, acty)) / Hidden_dlx);
            double nyd = nyNext - ny0;
            double px0 = 0;
            double py0 = nyd * Hidden_dlxTanA + Hidden_GroundY(actx - 2, 0) + px0 + dy;
            px0 = nyd * Hidden_dlx + Hidden_GroundX(actx - 2, 0) + dx;
            float pxs = (float)px0;
            float pys = (float)py0;
            float pxd = 20;
            // Six ticks, 50 pixels apart, labelled 0 to 250, above the scale's base point.
            for (int i = 0; i < 6; i++)
            {
                myBuffer.Graphics.DrawLine(pen_nomal, ((pxs) * 8) + pxd, 600 - (pys * 8) - i * 50, ((pxs) * 8) + 10 + pxd, 600 - (pys * 8) - i * 50);
                using (Font font = new Font("MS UI Gothic", 20)) myBuffer.Graphics.DrawString((i * 50).ToString(), font, Brushes.Black, ((pxs) * 8) + 12 + pxd, 580 - (pys * 8) - i * 50);
            }
            myBuffer.Graphics.DrawLine(pen_nomal, ((pxs) * 8) + pxd, 600 - (pys * 8) - 250, ((pxs) * 8) + pxd, 600 - (pys * 8));
            Pen pen_thre = new Pen(Color.Blue, (float)10);//20091021
            // The blue mark is trackBar1.Value pixels above the base, on the same pixel scale as
            // the ticks.
            myBuffer.Graphics.DrawLine(pen_thre, ((pxs) * 8) + pxd, 600 - (pys * 8) - trackBar1.Value, ((pxs) * 8) + 12 + pxd, 600 - (pys * 8) - trackBar1.Value);
            // Example: a peak of 1600 shows as 200, and label1 shows "100 - 150", since 1600/8/2 =
            // 100 and 200*3/4 = 150, each capped at 255.
            peak = peak / 8;
            label2.Text = "Max./8:" + peak.ToString("D3");
            label1.Text = Math.Min(peak / 2, 255).ToString("D3") + " - " + Math.Min(peak * 3 / 4, 255).ToString("D3");
            oldPeak = peak;
            Pen pen_peak = new Pen(Color.Red, (float)10);
            myBuffer.Graphics.DrawLine(pen_peak, ((pxs) * 8) + pxd, 600 - (pys * 8) - oldPeak, ((pxs) * 8) + 10 + pxd, 600 - (pys * 8) - oldPeak);//2010.07.13実装
            // The buffer already holds device coordinates. Render copies it pixel for pixel on
            // Windows, but under Mono it draws through g's transform, which would flip the graph.
            g.ResetTransform();
            // Render copies the buffer into bmp through g. The old picture box image is disposed
            // before being replaced, so one bitmap per tick does not build up.
            myBuffer.Render();
            myBuffer.Dispose();
            g.Dispose();
            pen_nomal.Dispose(); pen_red.Dispose(); pen_thre.Dispose(); pen_peak.Dispose();
            pictureBox1.Image?.Dispose();
            pictureBox1.Image = bmp;

            if (checkBoxShowRawData.Checked)
            {
                StringBuilder sb = new StringBuilder();
                // The log header is the 4-digit serial, the current date and time, the status text
                // and the note. saveSnapShot cuts the file name out of this exact layout.
                sb.Append(logSerialNo++.ToString("D4")).Append(" ").Append(DateTime.Now).Append(" ").Append(toolStripStatusLabel2.Text).Append("\r\nNote:").Append(textBox2.Text).Append("\r\n");
                // The serial has already been incremented in the header, so 9999 is followed by
                // 0000.
                logSerialNo %= 10000;
                // Rows are printed from the last visible row to the first: for j = 0 the row index
                // is d_yoff+d_y-1.
                for (int j = 0; j < d_y; j++)
                {
                    for (int i = 0; i < d_x; i++)
                    {
                        // For widths other than 800 and 1024, the printed columns start one column
                        // left of d_xoff.
                        if (GT.X == 800 || GT.X == 1024) sb.Append(String.Format("{0,6}", dv[i + d_xoff, d_yoff + d_y - 1 - j])); else sb.Append(String.Format("{0,6}", dv[i + d_xoff - 1, d_yoff + d_y - 1 - j]));
                    }
                    sb.Append("\r\n");
                }
                sb.Append("\r\n");
                textBox1.Text = sb.ToString();
                if (checkBoxRecord.Checked)
                {
                    // The extra line break goes only into the log file, so the entries are
                    // separated by a blank line there.
                    sb.Append("\r\n"); // 記録時には単体取得時に対して改行を1文字追加
                    try
                    {
                        // A failed append is ignored; recording stays on and is tried again on the
                        // next tick.
                        File.AppendAllText(recordFileName, sb.ToString());
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Projects grid point (j, k) onto the ground plane; each column step adds (1.352, 0.362)
        /// and each row step adds (-1.293, 0.536). Example: (1, 1) maps to (0.059, 0.898).
        /// </summary>
        private double Hidden_GroundX(int j, int k)
        {
            return j * Hidden_dxCosA - k * Hidden_dyCosB;
        }

        private double Hidden_GroundY(int j, int k)
        {
            return j * Hidden_dxSinA + k * Hidden_dySinB;
        }

        /// <summary>
        /// Matrix.Scale and Translate prepend by default, so a point is translated first and then
        /// scaled: (x, y) becomes ((x+100)*sx, (y-600)*sy).
        /// </summary>
        private void window(double X1, double Y1, double X2, double Y2)
        {
            float m_PanelW = ClientSize.Width;
            float m_PanelH = ClientSize.Height;

            float stretchX = m_PanelW / (float)(X2 - X1);
            float stretchY = m_PanelH / (float)(Y2 - Y1);

            matrix.Scale(stretchX, stretchY);
            matrix.Translate((float)(-X1), (float)(-Y1));
        }


        /// <summary>
        /// Floating-horizon test for plot column p. A point counts as visible if it lies on or
        /// above YMax[p] or on or below YMin[p]. The line from the previous point is drawn only
        /// when Visible, meaning the previous point was also visible. The return value becomes the
        /// next call's Visible, and the point is stored as the previous one in every case.
        /// </summary>
        public bool Hidden_Draw(BufferedGraphics mybuff, Pen pen, double px, double py, int p, Boolean Visible, Boolean Update)
        {
            if (py >= YMax[p] || py <= YMin[p])
            {
                // With Update false, the point can be drawn without widening the horizon for
                // column p.
                if (Update && py >= YMax[p]) YMax[p] = py;
                if (Update && py <= YMin[p]) YMin[p] = py;
                if (Visible)
                {
                    float x0 = (float)beforX;
                    float y0 = (float)beforY;
                    float x1 = (float)px;
                    float y1 = (float)py;
                    // Scales by 8 and flips y against 600 to give bitmap pixels.
                    mybuff.Graphics.DrawLine(pen, x0 * 8, 600 - y0 * 8, x1 * 8, 600 - y1 * 8);
                }
                beforX = px;
                beforY = py;
                return (true);
            }
            beforX = px;
            beforY = py;
            return (false);
        }

        /// <summary>
        /// Writes the track bar value to the device as the threshold, then calls updateStatus to
        /// read back the status and the threshold. That call restarts the timer if it succeeds.
        /// With no port name, the timer stays stopped.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {   // スレッショルド値のセット
            t1.Enabled = false; // タッチデータ取得中タイマーを停止する。
            if (comboBox1.Text.Trim() == "") { return; }
            // COMポートのオープン
            try
            {
                com = new NoritakeUSBCOM.CommunicationPort(comboBox1.Text.Trim(), 38400, System.IO.Ports.Parity.None);
            }
            catch  // COMポートの指定が不正な場合は例外処理される
            {
                comboBox1.Text = "";
                MessageBox.Show("Fail to open communication port.");
                return;
            }
            com.Open();
            if (!com.IsOpen) { comboBox1.Text = ""; com.Dispose(); return; }
            // スレッショルド値のセット
            byte[] wd = { 0x1F, 0x4B, 0x70, 0x00, 0x30 };
            // The track bar is limited to 0 to 255, so the value fits in the low byte.
            wd[4] = (byte)(trackBar1.Value & 0xff);
            threshold = wd[4];
            com.Write(wd, 0, 5);
            com.Close();
            com.Dispose();
            updateStatus();
            t1.Enabled = true;
        }

        private void checkBoxRecord_CheckedChanged(object sender, EventArgs e)
        {   // ログ記録チェックの切替
            // Recording and snapshots are mutually exclusive; turning on recording turns off
            // snapshots.
            if (checkBoxRecord.Checked) checkBoxSnapShot.Checked = false;
            t1.Enabled = false;
            bool showRawData = checkBoxShowRawData.Checked; // 記録を取り消したときにデータ表示の有効状態を戻す
            if (checkBoxRecord.Checked)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                if (recordFileName.Trim() != "") sfd.FileName = recordFileName;
                // Prompting is off because an existing file is appended to, not overwritten.
                sfd.OverwritePrompt = false;
                if (sfd.ShowDialog() == DialogResult.OK)
                { // ファイルが指定されているとき
                    recordFileName = sfd.FileName;
                    // 同じファイルが存在すれば、追記文字列を追加し、
                    if (File.Exists(recordFileName))
                    {
                        // An existing file gets a header line appended before the new entries.
                        File.AppendAllText(recordFileName, "Contoso FLETUS Touch Log\r\n");
                        // Show Data is forced on because redraw writes the log only inside that
                        // branch.
                        checkBoxShowRawData.Checked = true;
                    }
                    else
                    {   // 存在しなければ新規作成する
                        try
                        {
                            File.Create(recordFileName).Dispose();
                            checkBoxShowRawData.Checked = true;
                        }
                        catch
                        {
                            MessageBox.Show("fail to create recording file.");
                            // Unchecking re-enters this handler, which with the box unchecked only
                            // stops and restarts the timer.
                            checkBoxRecord.Checked = false;
                            // Restoring a false value fires checkBoxShowRawData_CheckedChanged,
                            // which also clears the snapshot box.
                            checkBoxShowRawData.Checked = showRawData;
                        }
                    }
                }
                else // ファイルが指定されていないとき
                {
                    checkBoxRecord.Checked = false;
                }
            }
            t1.Enabled = true;
        }

        /// <summary>
        /// Sends the track bar value to the device in a six-byte command. Both buttons are disabled
        /// until the method returns, on every exit path. The timer is restarted only after a
        /// successful write.
        /// </summary>
        private void buttonMemSw_Click(object sender, EventArgs e)
        {   // スレッショルド値をMEMSWに書き込む。
            buttonMemSw.Enabled = false;
            buttonSetTh.Enabled = false;
            t1.Enabled = false;
            // Blocks the UI thread for one second, which also waits out any timer tick that is
            // still pending.
            System.Threading.Thread.Sleep(1000);
            if (comboBox1.Text.Trim() == "") { buttonMemSw.Enabled = true; buttonSetTh.Enabled = true; return; }
            // COMポートのオープン
            try
            {
                com = new NoritakeUSBCOM.CommunicationPort(comboBox1.Text.Trim(), 38400, System.IO.Ports.Parity.None);
            }
            catch  // COMポートの指定が不正な場合は例外処理される
            {
                comboBox1.Text = "";
                MessageBox.Show("Fail to open communication port. #236");
                buttonMemSw.Enabled = true;
                buttonSetTh.Enabled = true;
                return;
            }
            com.Open();
            if (!com.IsOpen) { comboBox1.Text = ""; com.Dispose(); MessageBox.Show("Fail to open communication port. #238"); buttonMemSw.Enabled = true; buttonSetTh.Enabled = true; return; }
            // スレッショルドデータを送信
            byte[] wd = { 0x1F, 0x28, (byte)'e', 0x03, (byte)';', 0x00 };
            wd[5] = (byte)(trackBar1.Value & 0xff);
            com.Write(wd, 0, 6);
            com.Close();
            com.Dispose();
            t1.Enabled = true;
            buttonMemSw.Enabled = true;
            buttonSetTh.Enabled = true;
        }

        private void TouchLevelDialog_Deactivate(object sender, EventArgs e)
        {   // FormがDeactiveになるとき
            // The timer is stopped on deactivation only when SR is GTCP; for other values the
            // polling goes on in the background.
            if (SR == "GTCP") t1.Enabled = false;
        }

        private void TouchLevelDialog_Activated(object sender, EventArgs e)
        {
            // Activation always restarts the timer, whatever SR holds.
            t1.Enabled = true;
        }

        private void TouchLevelDialog_Leave(object sender, EventArgs e)
        {   // Form内のフォーカスがないフォームに移った時
            if (SR == "GTCP") t1.Enabled = false;
        }

        private void TouchLevelDialog_Enter(object sender, EventArgs e)
        {   // Form内にフォーカスが入るとき
            t1.Enabled = true;
        }

        /// <summary>
        /// Stops and disposes the timer first, so no tick can open the port while the closing
        /// command is being written.
        /// </summary>
        private void TouchLevelDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            t1.Enabled = false;
            t1.Dispose();
            // Sends a four-byte command that differs from the one in updateStatus only in its last
            // byte.
            if (SR == "GTVP" || SR == "GT1P")
            {   // GTのHIDサービスを開始する
                try
                {
                    com = new NoritakeUSBCOM.CommunicationPort(comboBox1.Text.Trim(), 38400, System.IO.Ports.Parity.None);
                }
                catch  // COMポートの指定が不正な場合は例外処理される
                {
                    comboBox1.Text = "";
                    MessageBox.Show("Fail to restart HID function.");
                    return;
                }
                com.Open();
                byte[] hid = { 0x1F, 0x50, 0x22, 0x03 };
                com.Write(hid, 0, 4);
                com.Close();
                com.Dispose();
            }
            if (com != null) com.Dispose();
        }

        /// <summary>
        /// Replaces the track bar value with the threshold read from the device, which discards any
        /// slider change that has not been written.
        /// </summary>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            updateThreshold();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            updateCommPort();
            comboBox1.DroppedDown = true;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-reads the status and the layout for the newly chosen port; the timer starts only
            // if this succeeds.
            updateStatus();
        }

        private void checkBoxSnapShot_CheckedChanged(object sender, EventArgs e)
        {
            // The |= can only turn Show Data on, because snapshots save the text in textBox1,
            // which is filled only while that box is checked.
            checkBoxShowRawData.Checked |= checkBoxSnapShot.Checked;
        }

        private void textBox1_Click(object sender, EventArgs e)
        {
            saveSnapShot();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            saveSnapShot();
        }

        /// <summary>
        /// Saves the current text dump under a name built from its header. Nothing is written
        /// unless snapshots are enabled and the folder exists.
        /// </summary>
        private void saveSnapShot()
        {
            if (!checkBoxSnapShot.Checked) return;
            if (snapshotPath == "")
            {
                MessageBox.Show("Snapshot folder is not avilable.");
                return;
            }
            // Sammpl text "0005 2008/08/08 10:34:34 1280x800\r\nNote:hoge\r\n"
            //スナップショットファイルの書き込みを行う
            // ファイル名は"2008-08-28_10-34-44_0005.txt"　
            string logStr = textBox1.Text;
            // Nothing is saved until the first levels have been shown.
            if (logStr.Length < 24) return;
            // Takes the 19 characters after the serial, which assumes the culture prints the date
            // and time in exactly 19 characters. Spaces become underscores, slashes and colons
            // become hyphens, and "_" plus the four-digit serial is appended.
            string fn = logStr.Substring(5, 19).Replace(" ", "_").Replace("/", "-").Replace(":", "-") + "_" + logStr.Substring(0, 4) + ".txt";
            // WriteAllText overwrites a file with the same name; the name includes the seconds and
            // the serial.
            File.WriteAllText(snapshotPath + "\\" + fn, logStr);
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Clipboard.SetText(toolStripStatusLabel2.Text);
            MessageBox.Show("Status is copied to Clipboard.");
        }

        private void checkBoxShowRawData_CheckedChanged(object sender, EventArgs e)
        {
            // Both recording and snapshots depend on the text dump, so turning it off clears them
            // too.
            if (!checkBoxShowRawData.Checked) { checkBoxRecord.Checked = false; checkBoxSnapShot.Checked = false; }
        }

        private void panel10_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the + button at half of the panel; the - button fills the rest.
            buttonThUp.Height = panel10.Height / 2;
        }

        private void buttonThUp_Click(object sender, EventArgs e)
        {
            // The bound checks keep the value inside 0 to 255, and ValueChanged updates the text
            // box.
            if (trackBar1.Value < trackBar1.Maximum) trackBar1.Value++;
        }

        private void buttonThDown_Click(object sender, EventArgs e)
        {
            if (trackBar1.Value > trackBar1.Minimum) trackBar1.Value--;
        }

        /// <summary>
        /// Moves the track bar only for a different value inside 0 to 255. The hex label follows
        /// any parsable number, even one out of range: 200 shows "( C8 h)".
        /// </summary>
        private void textBoxTh_TextChanged(object sender, EventArgs e)
        {
            int th;
            if (int.TryParse(textBoxTh.Text, out th))
            {
                // Comparing with the current value stops this handler and trackBar1_ValueChanged
                // from setting each other in turn.
                if (th != trackBar1.Value && th <= trackBar1.Maximum && th >= trackBar1.Minimum)
                {
                    trackBar1.Value = th;
                }
                labelThHex.Text = "( " + th.ToString("X2") + " h)";
            }
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            int th;
            // When the text does not parse, it is not updated here; redraw rewrites it on the next
            // tick.
            if (int.TryParse(textBoxTh.Text, out th))
            {
                if (th != trackBar1.Value)
                {
                    textBoxTh.Text = trackBar1.Value.ToString();
                }
            }
        }

        private void TouchLevelDialog_Move(object sender, EventArgs e)
        {
            if (scrn != null)
            {
                // Opacity opa is applied only while the form is on the screen stored in scrn; on
                // any other screen the form is fully opaque.
                if (Screen.FromControl(this).Equals(scrn)) this.Opacity = opa;
                else this.Opacity = 1;
            }
        }
    }
}
