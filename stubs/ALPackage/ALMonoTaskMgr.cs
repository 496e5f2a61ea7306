// Stand-in for the client's frame-task scheduler (ALPackage.ALMonoTaskMgr) and its clock: the
// host side calls step(seconds) to move Time on a frame, which runs every task that falls due.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ALPackage
{
    public class ALMonoTaskMgr
    {
        public static readonly ALMonoTaskMgr instance = new ALMonoTaskMgr();

        private readonly List<Tuple<float, Action>> _m_lTasks = new List<Tuple<float, Action>>();

        /// <summary>Runs _action once the clock has moved _delay seconds on (at the next step at the soonest).</summary>
        public void schedule(float _delay, Action _action)
        {
            _m_lTasks.Add(Tuple.Create(Time.realtimeSinceStartup + _delay, _action));
        }

        public void addNextFrameTask(_IALBaseMonoTask _task) { schedule(0, _task.deal); }
        public void addNextFrameLaterTask(_IALBaseMonoTask _task) { schedule(0, _task.deal); }
        public void addLaterMonoTask(_IALBaseMonoTask _task) { schedule(0, _task.deal); }

        /// <summary>Host side: one frame of _deltaTime seconds.</summary>
        public void step(float _deltaTime)
        {
            Time.deltaTime = _deltaTime;
            Time.time += _deltaTime;
            Time.realtimeSinceStartup += _deltaTime;
            Time.frameCount++;
            List<Tuple<float, Action>> due = _m_lTasks.FindAll(_t => _t.Item1 <= Time.realtimeSinceStartup + 1e-4f);
            _m_lTasks.RemoveAll(due.Contains);
            foreach (Tuple<float, Action> task in due.OrderBy(_t => _t.Item1))
                task.Item2();
        }
    }
}
