using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Items;
using Mikostory2.GameObjects.Backgrounds;
using Mikostory2.GameObjects.UserInterfaces;
using Mikostory2.GameObjects.Narrators;
using Mikostory2.GameObjects.Effects;
using Microsoft.Win32;
using Mikostory2.GameObjects.Popups;
using Mikostory2.GameObjects.QuickTimes;
using Mirai.Common;
using Mikostory2.GameObjects.Popups.In_Game;
using Mikostory2.GameObjects.Popups.Menu;
using Mirai.Common.Maths;
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.UserInterfaces.In_Game;

namespace Mikostory2.GameObjects.Parts
{
    /// <summary>
    /// Scene on the forest stage in the afternoon; it plays its script automatically and then hands
    /// over to Part_01_08.
    /// </summary>
    public class Part_01_07 : ScriptedPart
    {
        public Part_01_07(GameTask task)
            : base(task, StageType.ForestA, StageTime.Afternoon)
        {
        }

        protected override void ConfigurePart()
        {
            // Only these three characters are loaded for the forest stage; anyone the script uses
            // must be listed here.
            this.RequireCharacters(this.ForestA,
                this.Yuu,
                this.Sanae,
                this.Honoka);
        }

        protected override void BeginPart()
        {
            // Automatic mode is set before the script starts so its lines advance without player
            // input.
            this.GameMode = GameMode.Automatic;
            

            this.RunScript("script/01-07.s", true);
        }

        protected override void OnNextPart()
        {
            // Passed as a type, so the next scene is built by the part-change mechanism rather
            // than here.
            this.ChangePart(typeof(Part_01_08));
        }
    }
}
