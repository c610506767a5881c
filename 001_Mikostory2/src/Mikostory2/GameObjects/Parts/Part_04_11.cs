/*
 * Scripted part set in the dormitory at night. It needs the Dormitory stage and the Sanae and Yuu
 * characters, and it plays script/04-11.s in automatic mode when it begins. When the next part is
 * requested, it moves straight on to Part_04_11_01.
 */
using System.Windows.Forms;

using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Mathematics;

using Mikostory2.Data;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_04_11 : ScriptedPart
    {
        public Part_04_11(GameTask task)
            : base(task, StageType.Dormitory, StageTime.Night)
        {
        }

        protected override void ConfigurePart()
        {
            RequireCharacters(Dormitory, Sanae, Yuu);
        }

        protected override void BeginPart()
        {
            GameMode = GameMode.Automatic;
            RunScript("script/04-11.s", true);
        }

        protected override void OnNextPart()
        {
            ChangePart(typeof(Part_04_11_01));
        }
    }
}
