/*
 * Slate that keeps one rendered texture per registered state. AddState stores a callback that sets
 * up the slate's layers and returns an id for it. ChangeState shows that state's cached texture
 * and revision. On a content update the active state's callback runs, and the resulting texture
 * and content revision are stored back on that state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace solvodex
{
    [AddComponentMenu("SolvodexUI/StatefulSlate")]
    [ExecuteInEditMode]
    [RequireComponent(typeof(CanvasRenderer))]
    [DisallowMultipleComponent]
    public class SolvodexUIStatefulSlate : SolvodexUISlate
    {
        class State
        {
            public int revision = 0;
            public SolvodexUIRenderTexture texture;
            public StateUpdate UpdateState;

            public State(int contentRevision, StateUpdate state)
            {
                UpdateState = state;
                // Starting one below the current content revision keeps a new state's revision
                // from equalling _contentRevision before the state has been rendered.
                revision = contentRevision - 1; // to force update state
            }
        }

        public delegate void StateUpdate();

        State _currentState;

        List<State> _states = new List<State>();

        /// <summary>
        /// Ids are list indices, so they stay valid only until ClearStates runs.
        /// </summary>
        public int AddState(StateUpdate updateState)
        {
            State state = new State(_contentRevision, updateState);
            _states.Add(state);
            return _states.Count - 1;
        }

        public void ClearStates()
        {
            // Detaches the displayed texture before the state textures are freed.
            _RenderTexture = null;

            for (int i = 0; i < _states.Count; ++i)
            {
                FreeRenderTexture(_states[i].texture);
            }

            _states.Clear();
        }

        public void ChangeState(int id)
        {
            if (id < 0 || id >= _states.Count)
            {
                Debug.Log("SolvodexUIStatefulSlate: invalid state id: " + id);
                return;
            }

            // Shows the state's cached texture and hands its revision to the view, then requests a
            // view refresh.
            _currentState = _states[id];
            _RenderTexture = _currentState.texture;
            _viewRevison = _currentState.revision;

            MarkViewDirty();
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override bool OnBeginUpdateContent()
        {
            base.OnBeginUpdateContent();

            // With no state chosen, returns false and runs no callback.
            if (_currentState == null)
                return false;

            _currentState.UpdateState();
            return true;
        }

        protected override void OnEndUpdateContent(SolvodexUIRenderTexture target)
        {
            base.OnEndUpdateContent(target);

            // Caches the rendered texture, and the content revision it was made from, on the
            // active state.
            _currentState.texture = target;
            _currentState.revision = _contentRevision;
        }

        protected override void OnDestroy()
        {
            ClearStates();
        }
    }
}
