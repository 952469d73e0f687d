namespace Communication.Function
{
    /// <summary>
    /// A function of a module as the placeholder and the host see it.
    /// </summary>
    public interface IFunction
    {
        string FunctionName
        {
            get;
        }
    }
}
