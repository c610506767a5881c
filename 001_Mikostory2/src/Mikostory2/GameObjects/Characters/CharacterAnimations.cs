/*
 * Declares action enums for the idle, sippo copter, syagami, walk, run, agura, neru, seiza,
 * isusuwari and onnasuwari states, plus enums for mouth and eye behavior. Members take implicit
 * int values in declaration order. The first member of each enum is therefore its default, and
 * inserting a member shifts every later value.
 */
namespace Mikostory2.GameObjects.Characters
{
	// Animation enums for each character

	// Idle
	public enum IdleAction
	{
		/// <summary>
		/// This is IdleAction's default; every member through HakobiBigLoop ends in Loop, and the
		/// later ones do not.
		/// </summary>
		IdleLoop,
		UdekumiLoop,
		NakiLoop,
		OonakiLoop,
		SuburiLoop,
		OogoeLoop,
		HimitsuLoop,
		DenwaLoop,
		KangaeLoop,
		ShagamiLoop,
		SakebiLoop,
		HazukashiiLoop,
		OkoriLoop,
		WaraiLoop,
		MomiLoop,
		MomareLoop,
		TekakuninLoop,
		HakobiLoop,
		HakobiBigLoop,
		Tehehe,
		Kushami,
		Baibai,
		Inori,
		Kamae,
		Hiroi,
		Idea,
		Sappari,
		Dame,
		Yatta,
		Munekakushi,
		Tsukareta,
		CounterOku,
		Watasu,
		Morau,
		WatasuBig,
		MorauBig,
		Murimuri,
		Meganekake,
		Syasin,
		Sodetori,
		ChottoBikkuri,
		Bikkuri,
		Ganbaru,
		Syoubu,
		Kougeki,
		Aisatsu,
		Keirei,
		Tameiki,
		Kangae,
		Onnasuwari,
		Agura,
		Isusuwari
	};

	// Sippo Copter
	public enum SippoCopterAction
	{
		SippoCopterLoop,
		Chakuriku
	};

	// Syagami
	public enum SyagamiAction
	{
		SyagamiLoop
	};

	// Walk
	public enum WalkAction
	{
		WalkLoop,
		UdekumiLoop,
		/// <summary>
		/// HakobiLoop is 2 here but 17 in IdleAction, so members with the same name do not share
		/// numeric values across these enums.
		/// </summary>
		HakobiLoop,
		HakobiBigLoop,
		TeawaseLeftLoop,
		TeawaseRightLoop,
		Taore
	};

	// Run
	public enum RunAction
	{
		RunLoop,
		NakiLoop
	};

	// Agura
	public enum AguraAction
	{
		AguraLoop,
		AsobiLoop,
		Morau,
		Tachi
	};

	// Neru
	public enum NeruAction
	{
		NeruLoop,
		Oki
	};

	// Seiza
	public enum SeizaAction
	{
		SeizaLoop
	};

	// Isusuwari
	public enum IsusuwariAction
	{
		IsusuwariLoop,
		YomiLoop,
		GohanHasiLoop,
		GohanTeLoop,
		Nomi,
		Seki,
		Tachi
	};

	// Onnasuwari
	public enum OnnasuwariAction
	{
		OnnasuwariLoop,
		AsobiLoop,
		HagesiiAsobiLoop,
		BenkyouLoop,
		Syouri,
		Akubi,
		Watasu,
		Tachi,
		Sokutachi
	};

	// Common behaviors

	// Mouth
	public enum MouthBehaviorType
	{
		Closed,
		A,
		I,
		U
	};

	// Eyes
	public enum EyesBehaviorType
	{
		/// <summary>
		/// Auto is zero, so a default EyesBehaviorType is Auto.
		/// </summary>
		Auto,
		Open,
		Closed,
		XX
	};
}
