/*
 * Delegate for a parameterless handler that answers with a bool.
 */
namespace BaseImplementModule.Commons.Handlers
{
    public delegate bool OnFormDataChangedHandler() ;
}
