/*
 * Parameterless void delegate; ClearResource passes it to Invoke.
 */
namespace BaseImplementModule.Commons.Forms
{
    public delegate void NonParam();
}
