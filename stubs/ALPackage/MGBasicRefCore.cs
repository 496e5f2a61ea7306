// Stand-ins for the client's own table cores (MGBasicListRefCore, MGBasicMapRefCore), named by
// helpers of the patcher base that nothing calls.
using System;
using System.Collections.Generic;

namespace ALPackage
{
    public class MGBasicListRefCore<T> where T : _IALBasicRefObj
    {
        public List<T> refList = new List<T>();
    }

    public class MGBasicMapRefCore<T> where T : _IALBasicRefObj
    {
        private readonly Dictionary<long, T> _m_dicRef = new Dictionary<long, T>();

        public void dealAllRef(Action<T> _action)
        {
            foreach (T obj in _m_dicRef.Values)
                _action(obj);
        }
    }
}
