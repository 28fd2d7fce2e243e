using System.Collections.Generic;

/// <summary>
/// Keeps the registered mediators for the life of the process.
/// </summary>
public class CEMediatorHolder
{
    private readonly List<CEMediatorBasic> mMediatorList = new List<CEMediatorBasic>();

    public void Registor(CEMediatorBasic _mediator)
    {
        mMediatorList.Add(_mediator);
        _mediator.RegisterEvent();
    }

    public void Clear()
    {
        mMediatorList.Clear();
    }
}
