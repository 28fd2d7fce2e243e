/// <summary>
/// Scene-independent logic that listens on NOTIFY; subclasses add their listeners in RegisterEvent.
/// </summary>
public class CEMediatorBasic
{
    public virtual void RegisterEvent()
    {
    }
}
