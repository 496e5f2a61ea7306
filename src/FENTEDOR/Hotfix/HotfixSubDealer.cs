/*
 * Lets a subclass handle one protocol message type by naming it as T. The main and sub order bytes
 * come from one shared static T instance. Each received body is read into a new T, which is then
 * passed to _dealProtocolByLog.
 */
using ALBasicProtocolPack;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 热更协议子处理基类: 主次序号取自消息 T, 收到包体后读出 T 交给 _dealProtocolByLog.
    /// </summary>
    public abstract class HotfixSubDealer<T> : _IALProtocolSubOrderDealer where T : _IALProtocolStructure, new()
    {
        private static readonly T _g_order = new T();

        public byte getMainOrder()
        {
            return _g_order.getMainOrder();
        }

        public byte getSubOrder()
        {
            return _g_order.getSubOrder();
        }

        public void dealProtocol(_IALProtocolDealer _dealer, byte[] _body)
        {
            T _msg = new T();
            _msg.readPackage(_body);
            _dealProtocolByLog(_dealer, _msg);
        }

        protected abstract void _dealProtocolByLog(_IALProtocolDealer _dealer, T _msg);
    }
}
