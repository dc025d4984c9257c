/*
 * Four-value enum of form transparency modes, numbered 0 to 3 implicitly.
 */
namespace Song.Unity.UI
{
    public enum UIFormLucencyType
    {
        Lucency,
        TransLucence,
        ImPenetrable,
        Penetrate
    }
}
