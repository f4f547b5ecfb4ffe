// Stands in for a SmoothMoves animation clip's data: its name, length, looping, layer and user triggers (a tag at a time).
namespace SmoothMoves
{
    public class BoneAnimationClip
    {
        public string name;
        public float length;
        public bool loop;
        /// <summary>Playing a clip stops the others of its layer.</summary>
        public int layer;
        public (float time, string tag)[] triggers = new (float time, string tag)[0];
    }
}
