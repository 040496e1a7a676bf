// Stand-in for Spine's BoneData: the skeletons are missing, so a bone holds nothing.
namespace Spine
{
	public class BoneData
	{
	}
}
