// Stand-in for the client's ALPackage._IALInitRefObj: a table that the refdata manager loads.
using System;

namespace ALPackage
{
    public interface _IALInitRefObj
    {
        Action finalDelegate { get; }
        void init(Action _doneDelegate, Action<Type, _IALInitRefObj> _onFail);
        void forceDone();
    }
}
