/*
 * Holds one archery enemy built from a server target record. It looks up reference data in two
 * steps, from the record's refId to an instance entry and from that entry's enemy_id to the enemy
 * entry. A failed step logs an error and leaves its reference null. Only hp and position can
 * change afterwards, through update.
 */
using UnityEngine;
using Hotfix.HotfixCommon;
namespace FENTEDOR.Hotfix
{
	public class ArcheryEnemyInfo
	{
		private long _m_dbId;
		private long _m_refId;
		private long _m_hp;
		private long _m_posId;

		private ArcheryEnemyRefObj _m_refData;
		private ArcheryEnemyInstanceRefObj _m_instanceRefObj;
		public long dbId { get { return _m_dbId; } }
		public long refId { get { return _m_refId; } }
		public long hp { get { return _m_hp; } }
		public long positionId { get { return _m_posId; } }
		public ArcheryEnemyRefObj refObj { get { return _m_refData; } }
		public ArcheryEnemyInstanceRefObj instanceRefObj { get { return _m_instanceRefObj; } }

		public ArcheryEnemyInfo(Common_TargetInfo _data)
		{
			_m_dbId = _data.getDbId();
			_m_refId = _data.getRefId();
			_m_hp = _data.getBlood();
			_m_posId = _data.getPositionId();

			_m_instanceRefObj = HotfixRefdataCoreMgr.instance.archeryEnemyInstanceCore.getRef(_m_refId);
			if (_m_instanceRefObj == null)
			{
				Debug.LogError("找不到ArcheryEnemyInstanceRefObj,  id:  " + _data.getRefId());
			}
			else
			{
				// refObj is looked up only when the instance entry exists, so refObj is null
				// whenever instanceRefObj is null.
				_m_refData = HotfixRefdataCoreMgr.instance.archeryEnemyCore.getRef(_m_instanceRefObj.enemy_id);
			}

			if (_m_instanceRefObj != null && _m_refData == null)
			{
				Debug.LogError("找不到ArcheryEnemyRefObj,  refId:  " + _m_instanceRefObj.enemy_id);
			}
		}

		/// <summary>
		/// Ignores null records and records for a different dbId, so a stale or mismatched update
		/// cannot change this enemy.
		/// </summary>
		public void update(Common_TargetInfo _data)
		{
			if (_data == null || _data.getDbId() != _m_dbId)
			{
				return;
			}

			_m_hp = _data.getBlood();
			_m_posId = _data.getPositionId();
		}
	}
}
