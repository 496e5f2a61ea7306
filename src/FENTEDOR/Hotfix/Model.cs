using System;
using System.Collections.Generic;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 数据组件的容器: 注册, 按名字取出, 统一初始化与销毁.
    /// </summary>
    public class Model
    {
        private static Model _g_instance;
        public static Model Instance
        {
            get
            {
                if (_g_instance == null)
                {
                    _g_instance = new Model();
                }
                return _g_instance;
            }
        }

        private List<BaseComponent> _m_lComponents = new List<BaseComponent>();

        /// <summary>A component registered under a name already taken replaces the earlier one.</summary>
        public void RegisterComponent(BaseComponent _component)
        {
            _m_lComponents.RemoveAll(_c => _c.componentName == _component.componentName);
            _m_lComponents.Add(_component);
        }

        public BaseComponent RetrieveComponent(string _name)
        {
            return _m_lComponents.Find(_c => _c.componentName == _name);
        }

        /// <summary>
        /// Inits every registered component, then calls back once each has reported, with true
        /// when none failed.
        /// </summary>
        public void initComponents(Action<bool> _doneDelegate)
        {
            int _remainCount = _m_lComponents.Count;
            bool _allSuc = true;
            if (_remainCount == 0)
            {
                _doneDelegate?.Invoke(true);
                return;
            }
            foreach (BaseComponent _component in _m_lComponents.ToArray())
            {
                _component.init((_c, _isSuc) =>
                {
                    _allSuc &= _isSuc;
                    if (--_remainCount == 0)
                        _doneDelegate?.Invoke(_allSuc);
                });
            }
        }

        /// <summary>Discards every component's data; the registrations stay.</summary>
        public void discard()
        {
            foreach (BaseComponent _component in _m_lComponents)
                _component.discard();
        }
    }
}
