/*
 * Seven texture pixel formats with explicit values 0 to 6.
 */
namespace Spine {
    
    
    public enum Format {
        Alpha = 0,
        Intensity = 1,
        LuminanceAlpha = 2,
        RGB565 = 3,
        RGBA4444 = 4,
        RGB888 = 5,
        RGBA8888 = 6,
    }
}
