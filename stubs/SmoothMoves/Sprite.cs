// Stands in for SmoothMoves' Sprite: a sprite's size and its scale.
using UnityEngine;

namespace SmoothMoves
{
    public class Sprite : MonoBehaviour
    {
        public Vector2 size;

        private Vector2 _scale = new Vector2(1f, 1f);

        public void SetScale(Vector2 scale)
        {
            _scale = scale;
        }
    }
}
