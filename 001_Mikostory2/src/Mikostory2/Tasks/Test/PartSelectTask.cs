/*
 * Builds a test screen for jumping to any scenario part and editing save state before the jump.
 * Initialize requests GUI files for three groups: part buttons in a 9-column grid, one toggle per
 * story flag and ten AmiYuka state images stacked in one cell. Each load callback adds a hidden
 * renderer and lowers a pending counter. A polling update waits until all three counters reach
 * zero, then shows the part buttons and only the flag and AmiYuka images that match the current
 * save data, and hands control to Run. Run reacts once per new press. A flag or AmiYuka click
 * cycles the value and auto-saves. A part click removes every renderer, stores the part's type in
 * SelectedPart and clears UpdateFunction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mikostory2.Data;
using Mikostory2.Tasks.Game;
using Mirai.Common.Graphics;
using Mirai.Common.GUI;
using Mirai.Common.Input;
using Mirai.Common.Mathematics;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.Tasks.Test
{
    /// <summary>
    /// シナリオパート選択タスク。
    /// </summary>
    public class PartSelectTask : BaseTask
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public PartSelectTask()
        : base(null)
        {
            // SelectedPart stays null until Run resolves a clicked part.
            SelectedPart = null;
            partRenderers = new List<GUIRenderer>();
            flagRenderers = new List<GUIRenderer>();
            amiyukaRenderers = new List<GUIRenderer>();
            // The first frame runs Initialize, which then installs the polling update and later
            // Run.
            UpdateFunction = Initialize;
            // isPress remembers that the current press was already handled, so a held button acts
            // only once.
            isPress = false;
        }

        /// <summary>
        /// ページ選択された結果を取得する。Run() の結果、ページが選択されると、そのページの型がここに入る。
        /// </summary>
        public Type SelectedPart { get; private set; }

        /// <summary>
        /// 初期化。
        /// </summary>
        public void Initialize()
        {
            /* パートの GUI 読み込み */
            int index = 0;
            // The three pending counters are captured by the load callbacks and the polling
            // lambda, which reads them every frame until all are zero.
            int pendingParts = 0;
            int pendingFlags = 0;
            int pendingAmiyuka = 0;
            // The grid is 9 columns by 14 rows. The counts are used only to centre positions
            // around the origin.
            int countX = 9;
            int countY = 14;
            // margin is the horizontal step between neighbouring flag toggles. spacingX and
            // spacingY are the grid cell sizes.
            float margin = 40f;
            float spacingX = 70f;
            float spacingY = 40f;

            foreach (String partName in GetPartNames())
            {
                // index is a single shared local that keeps changing, so each callback needs its
                // own copy to place its button.
                int indexCopy = index;
                // A name with no matching part class is skipped, but index still advances, so its
                // grid cell stays empty and later buttons keep their positions.
                if (GetPartType(partName) == null) { index++; continue; }
                pendingParts++;
                // pendingParts is raised before the load request, so the polling check cannot see
                // zero while this load is outstanding.
                LoadResource(partName, () =>
                {
                    GUIRenderer renderer = Graphics.CreateGUIRenderer(Resources[partName]);
                    renderer.Priority = 200;
                    renderer.Enabled = false;
                    renderer.Tag = partName;

                    // The row is offset by one. Index 0 gives x=0, y=-1, so pX=(0-4)*70=-280 and
                    // pY=-(-1-6.5)*40=300. Index 9 gives x=0, y=0, pY=260. The 121st name (index
                    // 120) gives x=3, y=12, pX=-70, pY=-220.
                    int x = indexCopy % countX;
                    int y = indexCopy / countX - 1;
                    float pX = (x - (countX - 1f) / 2f) * spacingX;
                    float pY = -(y - (countY - 1f) / 2f) * spacingY;

                    // The "part" node carries the translation. Run hit-tests the same node, so the
                    // clickable area moves with it.
                    var part = renderer.Hierarchy["part"];
                    part.LocalTransformEnabled = true;
                    part.LocalTransform = Matrix3x2.Translation(pX, pY);

                    Graphics.AddRenderer(renderer);
                    partRenderers.Add(renderer);
                    pendingParts--;
                });
                index++;
            }

            // For each flag id, the list position of a GUI file is the flag value it shows.
            var flags = GetFlagNames();
            {
                int flagIndex = 0;
                foreach (String flagName in flags.Keys)
                {
                    String flagName_copy = flagName;
                    // flagCount is a per-flag countdown for the images still loading. pendingFlags
                    // grows by the same amount and shrinks once per renderer created.
                    int flagCount = flags[flagName_copy].Count; pendingFlags += flagCount;
                    // One checker closure is created per flag and passed to every load for that
                    // flag. Only the call that brings flagCount to zero builds the renderers.
                    Action checker = null;

                    // Every image of one flag shares this position. Flag 0 gets
                    // pX=(0-4)*70+0-(70-40)/2=-295, flag 1 gets -255, and each later flag is 40
                    // further right.
                    float pX = (0f - (countX - 1f) / 2f) * spacingX + flagIndex * margin - (spacingX - margin) / 2f;
                    // Row 14 gives pY=-(14-6.5)*40=-300, which is below the part grid.
                    float pY = -(14f - (countY - 1f) / 2f) * spacingY;

                    flagIndex++;
                    foreach (String s in flags[flagName_copy])
                    {
                        string s_copy = s;
                        // The checker is built on the first image only. Later images reuse it, so
                        // all loads for a flag decrement the same counter.
                        if (checker == null) checker = () =>
                        {
                            flagCount--;
                            if (flagCount == 0)
                            {
                                int valueIndex = 0;
                                foreach (String state in flags[flagName_copy])
                                {
                                    GUIRenderer renderer = Graphics.CreateGUIRenderer(Resources[state]);
                                    renderer.Priority = 200;
                                    renderer.Enabled = false;
                                    // The tag is the flag key followed by a single-digit value
                                    // index, e.g. key "7" and index 2 give "72", and key "10" and
                                    // index 1 give "101". Readers split off the last character, so
                                    // a flag cannot have more than ten images.
                                    renderer.Tag = flagName_copy + valueIndex;
                                    valueIndex++;

                                    var part = renderer.Hierarchy["part"];
                                    part.LocalTransformEnabled = true;
                                    part.LocalTransform = Matrix3x2.Translation(pX, pY);

                                    Graphics.AddRenderer(renderer);
                                    flagRenderers.Add(renderer);
                                    pendingFlags--;
                                }
                            }
                        };
                        this.LoadResource(s_copy, checker);
                    }
                }
            }

            /* あみゆか状態の読み込み */
            pendingAmiyuka = 10;
            foreach (String name in GetAmiyukaNames())
            {
                String nameCopy = name;
                LoadResource(nameCopy, () =>
                {
                    GUIRenderer renderer = Graphics.CreateGUIRenderer(Resources[nameCopy]);
                    renderer.Priority = 200;
                    renderer.Enabled = false;
                    // The tag is the file name without extension, e.g. "AY3". Its last character
                    // is the state digit, and Run rebuilds "AY"+digit to find the next image.
                    renderer.Tag = Path.GetFileNameWithoutExtension(nameCopy);

                    // All ten images share cell x=8, y=14: pX=(8-4)*70=280, pY=-300. Only one is
                    // enabled at a time, so they stack.
                    int x = 8;
                    int y = 14;
                    float pX = (x - (countX - 1f) / 2f) * spacingX;
                    float pY = -(y - (countY - 1f) / 2f) * spacingY;

                    var part = renderer.Hierarchy["part"];
                    part.LocalTransformEnabled = true;
                    part.LocalTransform = Matrix3x2.Translation(pX, pY);

                    Graphics.AddRenderer(renderer);
                    amiyukaRenderers.Add(renderer);
                    renderer.Enabled = false;
                    pendingAmiyuka--;
                });
            }

            // This runs every frame until all loads have reported. Renderers stay disabled until
            // then, so nothing can be clicked half-built.
            UpdateFunction = () =>
            {
                if (pendingParts == 0 && pendingFlags == 0 && pendingAmiyuka == 0)
                {
                    foreach (GUIRenderer renderer in partRenderers)
                    {
                        renderer.Enabled = true;
                    }
                    foreach (GUIRenderer renderer in flagRenderers)
                    {
                        // Tag "72" gives id 7 from the prefix and value 2 from the last character.
                        // Only the image whose value equals the saved flag becomes visible.
                        string tag = renderer.Tag as string;
                        int id = int.Parse(tag.Substring(0, tag.Length - 1));
                        int value = (int)tag[tag.Length - 1] - (int)'0';
                        if ((int)SaveDataLibrary.CurrentData.GetFlagValue(id) == value)
                        {
                            renderer.Enabled = true;
                        }
                    }
                    foreach (GUIRenderer renderer in amiyukaRenderers)
                    {
                        string tag = renderer.Tag as string;
                        // Only the last digit is used, so "AY3" shows when AmiYukaState is 3.
                        int value = (int)tag[tag.Length - 1] - (int)'0';
                        if (SaveDataLibrary.CurrentData.AmiYukaState == value)
                        {
                            renderer.Enabled = true;
                        }
                    }

                    // Run takes over only after the visibility pass, so the first click already
                    // sees the correct images.
                    UpdateFunction = Run;
                }
            };

        }

        private bool isPress;

        /// <summary>
        /// When a mouse exists, its left button alone decides and touch is never checked. Otherwise
        /// any touch with target ID0 counts as a press.
        /// </summary>
        private bool IsInputPress()
        {
            if (Input.Mouse != null) return Input.Mouse.ButtonLeft;
            if (Input.Touch != null) foreach (TouchState state in Input.Touch) if (state.Target == TouchTarget.ID0) return true;
            return false;
        }
        /// <summary>
        /// The mouse position is read first. A touch with target ID0 then overrides it, and with
        /// neither device present the result is (0, 0).
        /// </summary>
        private PointF GetInputPos()
        {
            float x = 0f, y = 0f;
            if (Input.Mouse != null)
            {
                x = Input.Mouse.X;
                y = Input.Mouse.Y;
            }
            if (Input.Touch != null) foreach (TouchState state in Input.Touch) if (state.Target == TouchTarget.ID0)
                {
                    x = state.X;
                    y = state.Y;
                }
            return new PointF(x, y);
        }
        /// <summary>
        /// 実行メソッド。
        /// </summary>
        public void Run()
        {
            String selectedName = null;
            // This makes clicks edge-triggered: releasing clears isPress, and a press acts only on
            // the frame it begins.
            if (!IsInputPress())
            {
                isPress = false;
                return;
            }
            else
            {
                if (isPress) return;
                isPress = true;
            }
            PointF pos = GetInputPos();
            // The first part button whose "part" node is hit supplies the name. The selection
            // itself is applied at the end of Run.
            foreach (GUIRenderer renderer in partRenderers)
            {
                if (renderer.IsHitTest("part", pos.X, pos.Y))
                {
                    selectedName = renderer.Tag as string;
                    break;
                }
            }
            foreach (GUIRenderer renderer in flagRenderers)
            {
                // The Enabled check matters because all images of a flag overlap. Only the one
                // showing the current value can be clicked.
                if (renderer.Enabled && renderer.IsHitTest("part", pos.X, pos.Y))
                {
                    string sourceTag = renderer.Tag as string;
                    int id = int.Parse(sourceTag.Substring(0, sourceTag.Length - 1));
                    int value = int.Parse(sourceTag.Substring(sourceTag.Length - 1));
                    // m is the number of allowed values, so the value wraps around. For example,
                    // if the maximum is 2, then m=3 and value 2 becomes (2+1)%3=0.
                    int m = (int)SaveData.GetFlagMaximumValue(id) + 1;
                    int targetValue = (value + 1) % m;
                    // The new value is written to the save data and then auto-saved. The screen is
                    // updated after that.
                    SaveDataLibrary.CurrentData.SetFlagValue(id, (SaveData.FlagValue)targetValue);

                    // The target tag is built the same way as in Initialize, e.g. id 7 and value 0
                    // give "70". If no renderer has that tag, the old image is hidden and none is
                    // shown.
                    String targetTag = id.ToString() + targetValue.ToString();

                    SaveDataLibrary.AutoSave();
                    renderer.Enabled = false;
                    foreach (GUIRenderer target in flagRenderers)
                    {
                        if ((target.Tag as string) == targetTag)
                        {
                            target.Enabled = true;
                            break;
                        }
                    }

                    // The break limits each click to one flag change.
                    break;
                }
            }

            foreach (GUIRenderer renderer in amiyukaRenderers)
            {
                if (renderer.Enabled && renderer.IsHitTest("part", pos.X, pos.Y))
                {
                    string sourceTag = renderer.Tag as string;
                    int value = int.Parse(sourceTag.Substring(sourceTag.Length - 1));
                    // The state cycles through 0 to 9 (9 wraps to 0), matching images AY0 to AY9.
                    int targetValue = (value + 1) % 10;
                    String targetTag = "AY" + targetValue.ToString();

                    SaveDataLibrary.CurrentData.AmiYukaState = targetValue;
                    // LastAmiYukaPartID is reset to 0 whenever the state is changed here, and then
                    // the save data is auto-saved.
                    SaveDataLibrary.CurrentData.LastAmiYukaPartID = 0;
                    SaveDataLibrary.AutoSave();
                    renderer.Enabled = false;
                    foreach (GUIRenderer target in amiyukaRenderers)
                    {
                        if ((target.Tag as string) == targetTag)
                        {
                            target.Enabled = true;
                            break;
                        }
                    }

                    break;
                }
            }

            // The selection is applied after flag and AmiYuka handling. Every renderer is removed
            // from graphics before SelectedPart is set.
            if (selectedName != null)
            {
                foreach (GUIRenderer renderer in partRenderers)
                {
                    Graphics.RemoveRenderer(renderer);
                }
                foreach (GUIRenderer renderer in flagRenderers)
                {
                    Graphics.RemoveRenderer(renderer);
                }
                foreach (GUIRenderer renderer in amiyukaRenderers)
                {
                    Graphics.RemoveRenderer(renderer);
                }
                // The type is resolved again from the tag, which holds the GUI path stored in
                // Initialize.
                SelectedPart = GetPartType(selectedName);
                // Clearing UpdateFunction ends the update sequence once SelectedPart holds the
                // chosen type.
                UpdateFunction = null;
            }
        }


        /// <summary>
        /// The ten names must stay in step with the counter set in Initialize. Each file name must
        /// end in its state digit.
        /// </summary>
        private IEnumerable<String> GetAmiyukaNames()
        {
            yield return "gui/amiyukalist/AY0.gui";
            yield return "gui/amiyukalist/AY1.gui";
            yield return "gui/amiyukalist/AY2.gui";
            yield return "gui/amiyukalist/AY3.gui";
            yield return "gui/amiyukalist/AY4.gui";
            yield return "gui/amiyukalist/AY5.gui";
            yield return "gui/amiyukalist/AY6.gui";
            yield return "gui/amiyukalist/AY7.gui";
            yield return "gui/amiyukalist/AY8.gui";
            yield return "gui/amiyukalist/AY9.gui";
        }

        /// <summary>
        /// Keys are flag ids as strings and are parsed back to int when tags are read. The order of
        /// each list sets the value each image stands for.
        /// </summary>
        private Dictionary<String, List<String>> GetFlagNames()
        {
            Dictionary<String, List<String>> flags = new Dictionary<string, List<string>>();

            flags["1"] = new List<string>();
            flags["1"].Add("gui/flaglist/1A.gui");
            flags["1"].Add("gui/flaglist/1B.gui");

            flags["2"] = new List<string>();
            flags["2"].Add("gui/flaglist/2A.gui");
            flags["2"].Add("gui/flaglist/2B.gui");

            flags["3"] = new List<string>();
            flags["3"].Add("gui/flaglist/3A.gui");
            flags["3"].Add("gui/flaglist/3B.gui");

            flags["4"] = new List<string>();
            flags["4"].Add("gui/flaglist/4A.gui");
            flags["4"].Add("gui/flaglist/4B.gui");

            flags["5"] = new List<string>();
            flags["5"].Add("gui/flaglist/5A.gui");
            flags["5"].Add("gui/flaglist/5B.gui");

            flags["6"] = new List<string>();
            flags["6"].Add("gui/flaglist/6A.gui");
            flags["6"].Add("gui/flaglist/6B.gui");

            flags["7"] = new List<string>();
            flags["7"].Add("gui/flaglist/7A.gui");
            flags["7"].Add("gui/flaglist/7B.gui");
            flags["7"].Add("gui/flaglist/7C.gui");

            flags["8"] = new List<string>();
            flags["8"].Add("gui/flaglist/8A.gui");
            flags["8"].Add("gui/flaglist/8B.gui");

            flags["10"] = new List<string>();
            flags["10"].Add("gui/flaglist/10A.gui");
            flags["10"].Add("gui/flaglist/10B.gui");

            return flags;
        }

        /// <summary>
        /// パート名の列挙を返す。
        /// </summary>
        private IEnumerable<String> GetPartNames()
        {
            // The order of these names sets the grid cell, filled left to right in rows of nine. A
            // name whose part class does not exist still uses up a cell.
            yield return "gui/partlist/01-01.gui";
            yield return "gui/partlist/01-02.gui";
            yield return "gui/partlist/01-03.gui";
            yield return "gui/partlist/01-04.gui";
            yield return "gui/partlist/01-05.gui";
            yield return "gui/partlist/01-06.gui";
            yield return "gui/partlist/01-07.gui";
            yield return "gui/partlist/01-08.gui";
            yield return "gui/partlist/02-01.gui";
            yield return "gui/partlist/02-02.gui";
            yield return "gui/partlist/02-04.gui";
            yield return "gui/partlist/02-05.gui";
            yield return "gui/partlist/02-06.gui";
            yield return "gui/partlist/02-07.gui";
            yield return "gui/partlist/02-08.gui";
            yield return "gui/partlist/03-01.gui";
            yield return "gui/partlist/03-02.gui";
            yield return "gui/partlist/03-03.gui";
            yield return "gui/partlist/03-04.gui";
            yield return "gui/partlist/03-05.gui";
            yield return "gui/partlist/03-06.gui";
            yield return "gui/partlist/04-01.gui";
            yield return "gui/partlist/04-02.gui";
            yield return "gui/partlist/04-03.gui";
            yield return "gui/partlist/04-04.gui";
            yield return "gui/partlist/04-05.gui";
            yield return "gui/partlist/04-06.gui";
            yield return "gui/partlist/04-07.gui";
            yield return "gui/partlist/04-08.gui";
            yield return "gui/partlist/04-09.gui";
            yield return "gui/partlist/04-10.gui";
            yield return "gui/partlist/04-11.gui";
            yield return "gui/partlist/04-12.gui";
            yield return "gui/partlist/05-01.gui";
            yield return "gui/partlist/05-02.gui";
            yield return "gui/partlist/05-04.gui";
            yield return "gui/partlist/05-05.gui";
            yield return "gui/partlist/05-06.gui";
            yield return "gui/partlist/05-10.gui";
            yield return "gui/partlist/06-01.gui";
            yield return "gui/partlist/06-02.gui";
            yield return "gui/partlist/06-03.gui";
            yield return "gui/partlist/06-04.gui";
            yield return "gui/partlist/06-05.gui";
            yield return "gui/partlist/06-06.gui";
            yield return "gui/partlist/07-01.gui";
            yield return "gui/partlist/07-02.gui";
            yield return "gui/partlist/07-03.gui";
            yield return "gui/partlist/07-04.gui";
            yield return "gui/partlist/07-05.gui";
            yield return "gui/partlist/07-06.gui";
            yield return "gui/partlist/07-08.gui";
            yield return "gui/partlist/07-09.gui";
            yield return "gui/partlist/08-01.gui";
            yield return "gui/partlist/08-02.gui";
            yield return "gui/partlist/08-03.gui";
            yield return "gui/partlist/08-04.gui";
            yield return "gui/partlist/08-05.gui";
            yield return "gui/partlist/08-06.gui";
            yield return "gui/partlist/08-07.gui";
            yield return "gui/partlist/08-10.gui";
            yield return "gui/partlist/08-12.gui";
            yield return "gui/partlist/08-13.gui";
            yield return "gui/partlist/09-01.gui";
            yield return "gui/partlist/09-02.gui";
            yield return "gui/partlist/09-03.gui";
            yield return "gui/partlist/09-05.gui";
            yield return "gui/partlist/09-06.gui";
            yield return "gui/partlist/09-07.gui";
            yield return "gui/partlist/09-08.gui";
            yield return "gui/partlist/09-09.gui";
            yield return "gui/partlist/09-10.gui";
            yield return "gui/partlist/09-11.gui";
            yield return "gui/partlist/09-12.gui";
            yield return "gui/partlist/09-13.gui";
            yield return "gui/partlist/09-14.gui";
            yield return "gui/partlist/09-15.gui";
            yield return "gui/partlist/09-16.gui";
            yield return "gui/partlist/09-17.gui";
            yield return "gui/partlist/10-01.gui";
            yield return "gui/partlist/10-02.gui";
            yield return "gui/partlist/10-03.gui";
            yield return "gui/partlist/10-04.gui";
            yield return "gui/partlist/10-05.gui";
            yield return "gui/partlist/10-06.gui";
            yield return "gui/partlist/10-07.gui";
            yield return "gui/partlist/10-08.gui";
            yield return "gui/partlist/10-09.gui";
            yield return "gui/partlist/10-10.gui";
            yield return "gui/partlist/10-12.gui";
            yield return "gui/partlist/10-13.gui";
            yield return "gui/partlist/10-14.gui";
            yield return "gui/partlist/10-15.gui";
            yield return "gui/partlist/10-16.gui";
            yield return "gui/partlist/11-04.gui";
            yield return "gui/partlist/11-05.gui";
            yield return "gui/partlist/11-07.gui";
            yield return "gui/partlist/11-08.gui";
            yield return "gui/partlist/11-09.gui";
            yield return "gui/partlist/11-11.gui";
            yield return "gui/partlist/11-12.gui";
            yield return "gui/partlist/11-13.gui";
            yield return "gui/partlist/11-15.gui";
            yield return "gui/partlist/11-16.gui";
            yield return "gui/partlist/11-17.gui";
            yield return "gui/partlist/11-18.gui";
            yield return "gui/partlist/11-19.gui";
            yield return "gui/partlist/11-20.gui";
            yield return "gui/partlist/11-21.gui";
            yield return "gui/partlist/11-22.gui";
            yield return "gui/partlist/11-23.gui";
            yield return "gui/partlist/11-24.gui";
            yield return "gui/partlist/11-25.gui";
            yield return "gui/partlist/11-26.gui";
            yield return "gui/partlist/11-27.gui";
            yield return "gui/partlist/11-28.gui";
            yield return "gui/partlist/12-01.gui";
            yield return "gui/partlist/12-02.gui";
            yield return "gui/partlist/12-03.gui";
            yield return "gui/partlist/12-04.gui";
            yield return "gui/partlist/12-05.gui";
        }

        /// <summary>
        /// PartGUI から part オブジェクトを取得する。
        /// </summary>
        private Type GetPartType(String partName)
        {
            // "gui/partlist/01-02.gui" becomes "01-02" and then
            // "Mikostory2.GameObjects.Parts.Part_01_02".
            String subName = Path.GetFileNameWithoutExtension(partName);
            int chapter = int.Parse(subName.Substring(0, 2));
            String partTypeName = "Mikostory2.GameObjects.Parts.Part_" + subName.Replace("-", "_");
            // The name has no assembly qualifier, so Type.GetType searches only the calling
            // assembly and the core library, and returns null when no match is found.
            Type partType = Type.GetType(partTypeName);
            return partType;
        }

        /// <summary>
        /// The renderers for the three groups are added by load callbacks, and Run removes them
        /// from graphics when a part is chosen.
        /// </summary>
        private List<GUIRenderer> partRenderers;
        private List<GUIRenderer> flagRenderers;
        private List<GUIRenderer> amiyukaRenderers;
    }
}
