// Stand-in for the client's frame-task scheduler (ALPackage.ALMonoTaskMgr) and its clock: the
// host side calls step(seconds) to move Time on a frame, which runs every task that falls due.
// The clock's running total is kept in double precision; Time shows it as a float.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ALPackage
{
    public class ALMonoTaskMgr
    {
        public static readonly ALMonoTaskMgr instance = new ALMonoTaskMgr();

        private readonly List<Tuple<double, Action>> _m_lTasks = new List<Tuple<double, Action>>();

        /// <summary>The seconds since the start, in double precision.</summary>
        private double _m_dNow;

        /// <summary>Runs _action once the clock has moved _delay seconds on (at the next step at the soonest).</summary>
        public void schedule(float _delay, Action _action)
        {
            _m_lTasks.Add(Tuple.Create(_m_dNow + _delay, _action));
        }

        public void addNextFrameTask(_IALBaseMonoTask _task) { schedule(0, _task.deal); }
        public void addNextFrameLaterTask(_IALBaseMonoTask _task) { schedule(0, _task.deal); }
        public void addLaterMonoTask(_IALBaseMonoTask _task) { schedule(0, _task.deal); }

        /// <summary>Host side: one frame of _deltaTime seconds.</summary>
        public void step(float _deltaTime)
        {
            Time.deltaTime = _deltaTime;
            _m_dNow += _deltaTime;
            Time.time = (float)_m_dNow;
            Time.realtimeSinceStartup = (float)_m_dNow;
            Time.frameCount++;
            List<Tuple<double, Action>> due = _m_lTasks.FindAll(_t => _t.Item1 <= _m_dNow + 1e-4);
            _m_lTasks.RemoveAll(due.Contains);
            foreach (Tuple<double, Action> task in due.OrderBy(_t => _t.Item1))
                task.Item2();
        }
    }
}
