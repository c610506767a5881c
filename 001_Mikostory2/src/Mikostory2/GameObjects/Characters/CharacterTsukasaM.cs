/*
 * Supplies one character's model parts, texture, breathing speed and standing height to the shared
 * Character base. GetRequiredResources lists the files to load on top of the common set, and
 * ResetObjects later reads those same keys from Resources, so a key added to one list must be
 * added to the other.
 */
using System.Collections.Generic;
using Mikostory2.Tasks;
using Mikostory2.Tasks.Game;
using Mirai.Common.Resources;
using SharpDX;

namespace Mikostory2.GameObjects.Characters
{
	public class CharacterTsukasaM : Character
	{
		public CharacterTsukasaM(GameTask task)
			: base(task, CharacterType.TsukasaM)
		{

		}

		public override float BreatheSpeed
		{
			get { return 1.1f; }
		}

		public override float StandPositionY
		{
			get { return 0.00f; }
		}

		public override List<string> GetRequiredResources()
		{
			var pending = GetCommonResources();
			pending.Add("character/tsukasa_m_eyebrows.km");
			pending.Add("character/tsukasa_m_eyes.km");
			pending.Add("character/tsukasa_m_eyes_closed.km");
			pending.Add("character/tsukasa_m_mouth.km");
			pending.Add("character/tsukasa_m_mouth_a.km");
			pending.Add("character/tsukasa_m_mouth_i.km");
			pending.Add("character/tsukasa_m_hand.km");
			pending.Add("character/tsukasa_m_lower.km");
			pending.Add("character/tsukasa_m_upper.km");
			pending.Add("character/tsukasa_m.tex");
			return pending;
		}

		/// <summary>
		/// Clears the renderer's models before attaching, so repeated resets do not keep earlier
		/// parts. The entries for open and closed eyes and for the three mouth shapes are stored in
		/// fields, while the other parts are attached without keeping their entry.
		/// ProcessObjectsCommon runs after every part is attached and before the texture, height,
		/// scale and time are set, and Reset runs last.
		/// </summary>
		public override void ResetObjects()
		{
			base.ResetObjects();
			Renderer.ClearModels();
			EyesOpenEntry = Renderer.AttachModel(Resources["character/tsukasa_m_eyes.km"]);
			EyesClosedEntry = Renderer.AttachModel(Resources["character/tsukasa_m_eyes_closed.km"]);
			MouthUEntry = Renderer.AttachModel(Resources["character/tsukasa_m_mouth.km"]);
			MouthAEntry = Renderer.AttachModel(Resources["character/tsukasa_m_mouth_a.km"]);
			MouthIEntry = Renderer.AttachModel(Resources["character/tsukasa_m_mouth_i.km"]);
			Renderer.AttachModel(Resources["character/tsukasa_m_eyebrows.km"]);
			Renderer.AttachModel(Resources["character/tsukasa_m_hand.km"]);
			Renderer.AttachModel(Resources["character/tsukasa_m_lower.km"]);
			Renderer.AttachModel(Resources["character/tsukasa_m_upper.km"]);
			ProcessObjectsCommon();
			Renderer.TextureDictionary["tsukasa_m"] = Resources["character/tsukasa_m.tex"];
			Renderer.PositionY = StandPositionY;
			Renderer.Scaling = 0.72f;
			Renderer.Time = 0f;
			Reset();
		}

		public override void Reset()
		{
			base.Reset();
		}
	}
}
