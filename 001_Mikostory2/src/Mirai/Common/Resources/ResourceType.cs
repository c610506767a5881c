/*
 * Lists resource kinds; Text is zero and so the default value.
 */
namespace Mirai.Common.Resources
{
	// ResourceType
	public enum ResourceType
	{
		Text,
		Binary,
		Texture,
		Skeleton,
		SkeletonModel,
		StaticModel,
		Motion,
		SFX,
		BGM,
		GUI,
		Atlas,
		FontMapping,
		Subtitles
	};
}
