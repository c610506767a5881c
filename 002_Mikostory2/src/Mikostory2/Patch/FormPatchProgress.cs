/*
 * Shows a progress dialog while a patch runs against the game's folder, and closes itself when the
 * patch ends. On load the form creates a Patch, starts it and starts a UI timer. Each tick polls
 * the patch's progress to update the bar and the status label. When the state reaches Finished,
 * ProcessFinish asks the patch for its result, reports it in a message box and closes the form.
 * GameExePath has to be set before the form loads, because the Load handler reads it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Mikostory2.Patch
{
    /// <summary>
    /// パッチ適用時に表示するフォームクラス
    /// </summary>
    public class FormPatchProgress : Form
    {
        /// <summary>
        /// コンポーネント
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 進捗度表示バー
        /// </summary>
        private ProgressBar progressBarMarquee;

        /// <summary>
        /// 状態表示ラベル
        /// </summary>
        private Label labelStatus;

        /// <summary>
        /// 状態表示タイマー
        /// </summary>
        private Timer timerUpdate;

        /// <summary>
        /// パッチ実行クラス
        /// </summary>
        private Patch patch;

        /// <summary>
        /// 画面クリア時の処理
        /// </summary>
        /// <param name="disposing">カスタム リソースを解放するかどうか</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timerUpdate, because the timer was created with the container, so
            // disposing the container also disposes the timer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームを作成する
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            progressBarMarquee = new System.Windows.Forms.ProgressBar();
            labelStatus = new System.Windows.Forms.Label();
            timerUpdate = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // progressBarMarquee
            // 
            progressBarMarquee.Location = new System.Drawing.Point(12, 31);
            progressBarMarquee.Name = "progressBarMarquee";
            progressBarMarquee.Size = new System.Drawing.Size(385, 23);
            progressBarMarquee.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            progressBarMarquee.TabIndex = 0;
            // 
            // labelStatus
            // 
            labelStatus.AutoSize = true;
            labelStatus.Location = new System.Drawing.Point(12, 9);
            labelStatus.Name = "label1";
            labelStatus.Size = new System.Drawing.Size(91, 15);
            labelStatus.TabIndex = 1;
            labelStatus.Text = "labelProgress";
            // 
            // timerUpdate
            // 
            timerUpdate.Tick += new System.EventHandler(timerUpdate_Tick);
            // 
            // FormPatchProgress
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(409, 66);
            Controls.Add(labelStatus);
            Controls.Add(progressBarMarquee);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "FormPatchProgress";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "巫女学校物語～楓編アプデーター";
            Load += new System.EventHandler(FormPatchProgress_Load);
            Shown += new EventHandler(FormPatchProgress_Shown);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormPatchProgress()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ゲームの実行ファイル (mikostory2.exe) のパス
        /// </summary>
        public string GameExePath { get; set; }

        /// <summary>
        /// フォーム読み込み時の処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void FormPatchProgress_Load(object sender, EventArgs e)
        {
            this.patch = new Patch();
            // The patch is given the folder that holds the game's exe, not the file itself.
            this.patch.Start(Path.GetDirectoryName(this.GameExePath));

            // The designer starts the bar in Marquee; here it begins as an empty block bar, and
            // the first tick picks the real style from the reported progress.
            this.progressBarMarquee.Style = ProgressBarStyle.Blocks;
            this.progressBarMarquee.Value = 0;

            this.timerUpdate.Start();
        }

        /// <summary>
        /// 進捗状態更新処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            PatchProgress progress = this.patch.GetProgress();

            // A TotalProgress of zero or less means no total is known yet, so an animated marquee
            // is shown instead of a fraction. The inner check sets the style and speed only when
            // switching into this mode, not on every tick.
            if (progress.TotalProgress <= 0)
            {
                if (this.progressBarMarquee.Style != ProgressBarStyle.Marquee)
                {
                    this.progressBarMarquee.Style = ProgressBarStyle.Marquee;
                    this.progressBarMarquee.MarqueeAnimationSpeed = 15;
                }
            }
            else
            {
                // Maximum is set before Value because ProgressBar rejects a Value above its
                // current Maximum. For example, with an old Maximum of 100 and a new report of 150
                // out of 200, setting Value first would throw.
                this.progressBarMarquee.Style = ProgressBarStyle.Blocks;
                this.progressBarMarquee.Maximum = progress.TotalProgress;
                this.progressBarMarquee.Value = progress.CurrentProgress;
            }

            // A state with no case here leaves the label showing its previous text.
            switch (progress.CurrentState)
            {
                case PatchState.Stopped:
                    this.labelStatus.Text = "待機中";
                    break;
                case PatchState.Verifying:
                    this.labelStatus.Text = "現在のデータ確認中";
                    break;
                case PatchState.CreatingDictionary:
                    this.labelStatus.Text = "ファイルリスト作成中";
                    break;
                case PatchState.WritingFiles:
                    this.labelStatus.Text = "パッチ適用中";
                    break;
                case PatchState.FinalCheck:
                    this.labelStatus.Text = "パッチ済みのデータ確認中";
                    break;
                case PatchState.Finished:
                    this.labelStatus.Text = "完成";
                    // The Finished state calls ProcessFinish on each tick until the patch returns
                    // a final result.
                    this.ProcessFinish();
                    break;
            }
        }

        /// <summary>
        /// 完了処理
        /// </summary>
        private void ProcessFinish()
        {
            PatchResult result = this.patch.Finish();
            // While Finish reports StillRunning, the timer keeps running so the next tick tries
            // again.
            if (result == PatchResult.StillRunning)
            {
                return;
            }

            // The timer is stopped before the modal message box, because a Windows Forms timer
            // keeps firing while the box is open. Without this, later ticks would call
            // ProcessFinish and show more boxes.
            this.timerUpdate.Stop();

            switch (result)
            {
                case PatchResult.Okay:
                    MessageBox.Show(
                        "パッチ適用を完成しました。",
                        "完成",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    break;
                case PatchResult.VerificationFailed:
                    MessageBox.Show(
                        "選択されたゲームにパッチを適用することができません。",
                        "警告",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    break;
                case PatchResult.Error:
                    MessageBox.Show(
                        "エラーが発生しました。",
                        "エラー",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    break;
                case PatchResult.FinalVerificationFailed:
                    MessageBox.Show(
                        "パッチ適用中に問題が発生しました。ゲームデータを元に戻しました。",
                        "警告",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    break;
            }

            // The form closes after every final result, including any result that has no message
            // case above.
            this.Close();
        }

        /// <summary>
        /// 画面表示完了後の処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void FormPatchProgress_Shown(object sender, EventArgs e)
        {
            // Brings the dialog to the foreground once it is first displayed.
            this.Activate();
        }
    }
}
