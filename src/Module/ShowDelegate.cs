/*
 * Delegate taking a type and an argument array, returning nothing.
 */
using System;

namespace BaseImplementModule.Commons.Module
{
    public delegate void ShowDelegate(Type type, object[] args);
}
