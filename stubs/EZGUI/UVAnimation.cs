// Stands in for EZ GUI's UVAnimation: one named sprite animation (its length and looping set by whoever builds the sprite).
public class UVAnimation
{
    public string name;
    public float length = 0.5f;
    public bool loop;
}
