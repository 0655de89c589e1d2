/*
 * Loads a texture from a path into an atlas page, and unloads a texture object.
 */
namespace Spine {
    
    public interface TextureLoader {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }
}
