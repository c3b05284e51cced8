using UnityEngine;

namespace Assets.External_Assets.Extensions
{
    public static class SpriteRendererExtensions
    {
        /// <summary>
        /// True when the sprite is only a part of its texture (a sprite in an atlas).
        /// </summary>
        public static bool IsSubTexture(this SpriteRenderer renderer)
        {
            Sprite sprite = renderer.sprite;
            Rect rect = sprite.textureRect;
            return sprite.packed || rect.width != sprite.texture.width || rect.height != sprite.texture.height;
        }

        /// <summary>
        /// The sprite's area in its texture, in pixels: x, y of its corner and z, w its width and
        /// height.
        /// </summary>
        public static Vector4 GetUvInAtlasVector4(this SpriteRenderer renderer)
        {
            Rect rect = renderer.sprite.textureRect;
            return new Vector4(rect.x, rect.y, rect.width, rect.height);
        }
    }
}
