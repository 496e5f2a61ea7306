/*
 * Wraps one enemy position slot in the scene, with its GameObject, enemy root transform, animation
 * and reference data taken from posId. An enemyId of 0 marks the slot as empty. pauseAnimation and
 * moveOnAnimation form a pair: the first remembers the first playing animation state and sets its
 * speed to 0, and the second restores speed 1 and forgets it.
 */
using ALPackage;
using UnityEngine;
using Hotfix.GS2GC;
namespace FENTEDOR.Hotfix
{
	public class ArcheryEnemyPos
	{
		public long posId;
		public GameObject go;
		public Transform transEnemyRoot;
		public long enemyId;
		public Animation animation;
		private AnimationState _m_curClip;
		private ArcheryPosRefObj _m_archeryPosRefObj;

		public ArcheryEnemyPos(long _posId, RecursiveGameObject _rgo)
		{
			posId = _posId;
			go = _rgo.gameObject;
			transEnemyRoot = _rgo["root"].transform;
			if (go != null)
			{
				animation = go.GetComponent<Animation>();
			}
			_m_curClip = null;

			_m_archeryPosRefObj = HotfixRefdataCoreMgr.instance.archeryPosCore.getRef(_posId);
		}


		/// <summary>
		/// Returns 0 when no position reference data exists for this posId.
		/// </summary>
		public float getPosFov()
		{
			if (_m_archeryPosRefObj != null)
			{
				return _m_archeryPosRefObj.camera_fov;
			}

			return 0f;
		}

		public void setEnemyId(long _enemyId)
		{
			enemyId = _enemyId;
		}

		public bool checkEmpty()
		{
			return enemyId == 0;
		}

		public void setEnable()
		{
			ALUGUICommon.setGameObjEnable(go, true);
		}

		public void setDisable()
		{
			ALUGUICommon.setGameObjEnable(go, false);
		}

		public void pauseAnimation()
		{
			_m_curClip = _getCurPlayingAnimationClip();
			if (_m_curClip == null)
			{
				return;
			}

			_m_curClip.speed = 0;
		}

		/// <summary>
		/// Does nothing unless a preceding pauseAnimation found a playing state.
		/// </summary>
		public void moveOnAnimation()
		{
			if (_m_curClip == null)
			{
				return;
			}

			_m_curClip.speed = 1;
			_m_curClip = null;
		}

		public override string ToString()
		{
			return string.Format("posId:  " + posId + "\tenemyId:  " + enemyId + "\tgo:   " + go.name);
		}

		/// <summary>
		/// Returns the first state in enumeration order that is playing, or null when there is no
		/// Animation component or nothing is playing.
		/// </summary>
		private AnimationState _getCurPlayingAnimationClip()
		{
			if (animation == null)
			{
				return null;
			}

			foreach (AnimationState _state in animation)
			{
				if (animation.IsPlaying(_state.name))
				{
					return _state;
				}
			}

			return null;
		}
	}
}
