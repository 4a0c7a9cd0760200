/*
 * Declares two PickMode choices; Random, being first, is the default value.
 */
namespace garlavio.crossads
{
    public enum PickMode
    {
        Random,
        Priority
    }
}
