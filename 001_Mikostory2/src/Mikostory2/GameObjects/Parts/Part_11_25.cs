/*
 * Defines a night scene in forest stage A with two required characters. It runs its own script in
 * automatic mode and then advances to Part_11_25_01.
 */
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;
namespace Mikostory2.GameObjects.Parts
{
    public class Part_11_25 : ScriptedPart
    {
        public Part_11_25(GameTask task)
        : base(task, StageType.ForestA, StageTime.Night)
        {
        }

        protected override void ConfigurePart()
        {
            RequireCharacters( ForestA, Sanae, Yuka );
        }
        protected override void BeginPart()
        {
            GameMode = GameMode.Automatic;
            RunScript("script/11-25.s", true);
        }

        protected override void OnNextPart()
        {
            // The successor is a sub-part (11_25_01), not the next numbered part.
            ChangePart(typeof(Part_11_25_01));
        }
    }
}
