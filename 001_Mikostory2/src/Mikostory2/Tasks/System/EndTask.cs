/*
 * Shows one ending screen: the chosen ending selects a background resource and a caption in the
 * saved language, and the screen then fades in, holds, fades out and removes itself. Control moves
 * through the UpdateFunction delegate and callbacks. The first update runs InitializePart, which
 * fills the data and starts loading the background. The load's callback, BeginPart, builds the
 * renderers and chains fade-in, wait, fade-out and DestroyPart. The renderer fields connect
 * BeginPart to DestroyPart, and the text and background fields connect InitializeData to
 * BeginPart.
 */
using Mirai.Common.Graphics;
using Mirai.Common.Util;
using Mirai.Common.Settings;
using Mikostory2.Data;
using Mikostory2.Tasks.Game;

namespace Mikostory2.Tasks.System
{
    /// <summary>
    /// EndTask
    /// </summary>
    public class EndTask : Mirai.Common.System.BaseTask
    {
        #region Properties
        /// <summary>
        /// Gets or sets the fader.
        /// </summary>
        /// <value>The fader.</value>
        public FaderTask Fader { get; set; }

        /// <summary>
        /// Gets or sets the type of the end.
        /// </summary>
        /// <value>The type of the end.</value>
        public GameTask.EndTypeEnum EndType { get; set; }
        #endregion

        #region Variables
        /// <summary>
        /// The curtain renderer.
        /// </summary>
        private CurtainRenderer curtainRenderer;

        /// <summary>
        /// The center renderer.
        /// </summary>
        private GUIRenderer centerRenderer;

        /// <summary>
        /// The text renderer.
        /// </summary>
        private GUIRenderer textRenderer;

        /// <summary>
        /// The text.
        /// </summary>
        private string text;

        /// <summary>
        /// The background.
        /// </summary>
        private string background;
        #endregion

        #region Functions

        /// <summary>
        /// Initializes a new instance of the <see cref="EndTask"/> class.
        /// </summary>
        public EndTask() : base(null)
        {
            // Construction only schedules setup for the first update. EndType and Fader are set
            // through properties after the constructor returns, so reading EndType here would see
            // its default value.
            this.UpdateFunction = this.InitializePart;
        }

        private void InitializeData()
        {
            // Each ending case sets both fields. The background is a GUI resource path, and the
            // text is the English string when the saved system language is English and the
            // Japanese string for any other language. Ending3 to Ending6 share one background.
            switch (this.EndType)
            {
                // An EndType without a case returns at once and leaves text and background with
                // whatever values they already hold.
                default:return;
                case GameTask.EndTypeEnum.Ending1:
                    this.background = "gui/title_background_girls.gui";
                    if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
                    {
                        this.text = "Ending 1\n\n\nIt was painful getting tricked\nby Tsukasa.\nBut my friends are here for\ntimes like these.\nSanae, Yuu. We'll always be\ntogether!";
                    }
                    else
                    {
                        this.text = "エンディング 1\n\n\nツカサに騙されたのはつらかったけど\nぼくにはそういう時、そばにいてくれる友達がいる。\n沙苗、ゆう。ぼくたち、ずっとずっと一緒だよ!";
                    }
                    return;
                case GameTask.EndTypeEnum.Ending2:
                    this.background = "gui/title_background_all.gui";
                    if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
                    {
                        this.text = "Ending 2\n\n\nEven if I loved and lost, I won't\nbe unhappy!\nThat's what love is all about!\n\nThank you guys!";
                    }
                    else
                    {
                        this.text = "エンディング 2\n\n\nもしこの想いを失っても、\n私は不幸なんかじゃないよ。\nだって、あの冬のできごとは何にも\n代えられないくらい、愛おしいものだから。\n\nみんな、ありがとう。";
                    }
                    return;
                case GameTask.EndTypeEnum.Ending3:
                    this.background = "gui/title_background.gui";
                    if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
                    {
                        this.text = "Ending 3\n\n\nI liked him...\nI really liked him...\nI can't stay here anymore.";
                    }
                    else
                    {
                        this.text = "エンディング 3\n\n\n大好きだったからこそ...\n本当に大好きだからこそ。\nもう、ここにはいられない。";
                    }
                    return;
                case GameTask.EndTypeEnum.Ending4:
                    this.background = "gui/title_background.gui";
                    if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
                    {
                        this.text = "Ending 4\n\n\nEh? I 6lost?\nIs this even possible?\nMaybe if I try harder I'll be able\nto beat her.";
                    }
                    else
                    {
                        this.text = "エンディング 4\n\n\nえっ、負けた?\nこんな終わりアリ!?\nでも、すごーくがんばれば勝てそうな\n気がするんだよなぁ";
                    }
                    return;
                case GameTask.EndTypeEnum.Ending5:
                    this.background = "gui/title_background.gui";
                    if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
                    {
                        this.text = "Ending 5\n\n\nMaybe if I hadn't followed Tsukasa\nback then, I could have avoided\nthis.\nBut then again, maybe this is how\nit was supposed to be.\nI guess I'll never know";
                    }
                    else
                    {
                        this.text = "エンディング 5\n\n\nもしあの時、ツカサを追いかけなければ\nもう少しだけしあわせだったのかな。\nそれとも、早く気付けた今のほうが\nしあわせなのかな。\nわかんない、わかんないよ";
                    }
                    return;
                case GameTask.EndTypeEnum.Ending6:
                    this.background = "gui/title_background.gui";
					if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
                    {
                        this.text = "Ending 6\n\n\nMy glasses disappeared somehow.\nI never saw the amulet again.\n\nIt's strange, but my heart\nisn't hurting at all. I wonder\nwhat will happen now...";
                    }
                    else
                    {
                        this.text = "エンディング 6\n\n\nいつの間にかなくなったメガネ。\n落ちていたお守り。\n\n不思議なくらい痛まない心は\nいつまでも何かを取りこぼしたままで...";
						
                    }
                    return;
            }
        }
        /// <summary>
        /// Initializes the part.
        /// </summary>
        protected void InitializePart()
        {
            // InitializeData has to run first, because the resource list passed to LoadResources
            // is built from the background it sets.
            this.InitializeData();

            // The fader is set to full opacity before anything is loaded or added, so the FadeIn
            // in BeginPart starts from 1.
            this.Fader.Opacity = 1;

            // BeginPart is passed as the completion callback, so the renderers are built only
            // after the background is available in Resources under its own path.
            this.LoadResources(new string[] { this.background }, this.BeginPart);

            // The empty action keeps later update ticks from running InitializePart again and
            // starting a second load while the first one is still pending.
            this.UpdateFunction = ()=>{};
        } // void InitializePart()

        /// <summary>
        /// Destroies the part.
        /// </summary>
        protected void DestroyPart()
        {
            // Each renderer stays null until BeginPart creates it, so these checks let DestroyPart
            // run whether or not BeginPart has run.
            if (this.curtainRenderer != null)
                Graphics.RemoveRenderer(this.curtainRenderer);

            if (this.centerRenderer != null)
                Graphics.RemoveRenderer(this.centerRenderer);

            if (this.textRenderer != null)
                Graphics.RemoveRenderer(this.textRenderer);
        } // void DestroyPart()

        /// <summary>
        /// Begins this part.
        /// </summary>
        void BeginPart()
        {
            Settings.GetString(SettingsProvider.CommonKeys.Language);

            // Three renderers are added with rising priorities: the curtain at 300, tinted white
            // and opaque with all four channels at 1, the background at 301 and the text at 302,
            // so their relative order is fixed.
            this.curtainRenderer = Graphics.CreateCurtainRenderer();
            this.curtainRenderer.Priority = 300;
            this.curtainRenderer.SetColor(1, 1, 1, 1);
            Graphics.AddRenderer(this.curtainRenderer);

            // The lookup key is the same background string that InitializePart passed to
            // LoadResources.
            this.centerRenderer = Graphics.CreateGUIRenderer(this.Resources[this.background]);
            this.centerRenderer.Priority = 301;
            Graphics.AddRenderer(this.centerRenderer);

            // The text renderer reads one font metrics resource and four font textures from
            // Resources by fixed paths.
            this.textRenderer = Graphics.CreateTextRenderer(this.Resources["font/gothic_m.fnm"], this.Resources["font/gothic_m_0.tex"], this.Resources["font/gothic_m_1.tex"], this.Resources["font/gothic_m_2.tex"], this.Resources["font/gothic_m_3.tex"]);
            this.textRenderer.Priority = 302;
            // The entry is placed at the origin with center anchor and center alignment. The
            // newline characters in text split the caption into lines, for example Ending 3 has
            // the title line, three blank lines and then three text lines.
            TextRenderingEntry entry = new TextRenderingEntry(this.text, new PointF(0, 0), 0, TextRenderingAnchor.Center, TextRenderingAlign.Center);
            // Size and LineHeight scale the glyphs and the spacing between lines, and the four
            // colour channels at 1 draw the text in opaque white.
            entry.Size = 0.8f;
            entry.LineHeight = 0.55f;
            entry.Red = 1;
            entry.Green = 1;
            entry.Blue = 1;
            entry.Alpha = 1;
            this.textRenderer.TextEntries.Add(entry);

            Graphics.AddRenderer(this.textRenderer);

            // The nested callbacks set the order: fade in over 1, then Wait(5), then fade out over
            // 1, then teardown. Each step starts only when the step before it reports completion.
            this.Fader.FadeIn(1, () =>
            {
                this.Wait(5, () =>
                {
                    this.Fader.FadeOut(1, () =>
                    {
                        // The renderers are removed only after the fade-out has finished. After
                        // that, UpdateFunction is cleared to null, which ends this task's update
                        // chain.
                        this.DestroyPart();
                        this.UpdateFunction = null;
                    });
                });
            });
        }
        #endregion
    }
}
