/*
 * Holds setup data for one slot: a required name and bone, a color whose four channels are set in
 * the constructor, and an optional attachment name; ToString returns the name.
 */
namespace Spine
{
    public class SlotData
    {
        public 	string Name { get; private set; }

        public BoneData BoneData { get; private set; }

        public float R { get; set; }

        public float G { get; set; }

        public float B { get; set; }

        public float A { get; set; }

        public string AttachmentName { get; set; }


        public SlotData(string name, BoneData boneData)
        {
            if (name == null)
                throw new System.ArgumentNullException("name cannot be null.");
            if (boneData == null)
                throw new System.ArgumentNullException("boneData cannot be null.");
            Name = name;
            BoneData = boneData;
            // Each channel starts at 1, so a new slot is opaque white until its color is changed.
            R = 1;
            G = 1;
            B = 1;
            A = 1;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
