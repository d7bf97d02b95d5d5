/*
 * Names the logged Cytazo state changes: limited state, normal state and segment change.
 */
namespace Common.Logging
{
    public enum CytazoStateChangedEvent
    {
        CytazoIsInLimitedState,
        CytazoIsInNormalState,
        CytazoSegmentChanged
    }
}
