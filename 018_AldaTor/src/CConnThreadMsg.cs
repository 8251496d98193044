/// <summary>
/// Abstract base for a message bound to one ConnThread; each subclass implements Execute to act on
/// that thread.
/// </summary>
abstract class CConnThreadMsg
{
    /// <summary>
    /// Set by the constructor, so subclasses reach their target thread through it.
    /// </summary>
    public ConnThread thr;

    //----------------------------------------------------
    //  konstruktory
    //----------------------------------------------------

	public CConnThreadMsg( ConnThread aThr ):base()
    {
        thr = aThr;
        return;
    }

    //----------------------------------------------------
    //  metody publiczne
    //----------------------------------------------------

    public abstract void Execute();
};
