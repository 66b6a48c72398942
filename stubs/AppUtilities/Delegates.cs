// Stand-in for the delegate types of the maker's shared library (TorlaNex.AppUtilities) that the
// TCP client's events use.
using System;

namespace TorlaNex.AppUtilities
{
    public delegate void iAction_Object(object obj);

    public delegate void iAction_Exception(Exception exception);

    public delegate void iAction_DataReceived(byte[] buffer, int offset, int count);
}
