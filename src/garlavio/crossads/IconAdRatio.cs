/*
 * Declares three IconAdRatio choices; R1x1, being first, is the default value.
 */
namespace garlavio.crossads
{
    public enum IconAdRatio
    {
        R1x1,
        R2x3,
        R3x2
    }
}
