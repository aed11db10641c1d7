/*
 * Drives the Animators and ParticleSystems of chosen objects by hand each frame, with particles
 * always advanced on unscaled time. TimeEffectExceptObj collects these components from a pooled
 * particle object, from a pooled model, or by walking the child tree. Its clearAddons resumes
 * normal particle playback and writes back any NavMeshAgent values stored through its setters.
 * TimeIgnoreFxEffect does the same for a pooled FxEffect only, with separate animator and particle
 * updates. Callers create the object, call the update methods every frame, and call clearAddons
 * when done.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class TimeEffectExceptObj
    {


        GameObject _exceptGameObj;
        /// <summary>
        /// A value of -1 means not set; clearAddons writes a value back to the NavMeshAgent only
        /// when it differs from -1.
        /// </summary>
        private float _selfNavSpeed = -1.0f;
        private float _selfNavAcc = -1.0f;
        private float _selfNavAngSpeed = -1.0f;
        /// <summary>
        /// When true, addTimeEffectObj collects nothing, so update has no components to drive.
        /// </summary>
        bool _controlAll;
        /// <summary>
        /// Exposed to callers through TimeScale; the update code here does not read it.
        /// </summary>
        float _timeScale;
        List<ParticleSystem> _timeEffectParticleSystem;
        List<Animator> _timeEffectAnimators;

        public GameObject ExceptGameObj { get { return _exceptGameObj; } }
        public bool ControlAll { get { return _controlAll; } set { _controlAll = value; } }
        public float TimeScale { get { return _timeScale; } }
        public float SelfNavSpeed { set { _selfNavSpeed = value; } }
        public float SelfNavAcc { get { return _selfNavAcc; } set { _selfNavAcc = value; } }
        public float SelfNavAngSpeed { get { return _selfNavAngSpeed; } set { _selfNavAngSpeed = value; } }
        public TimeEffectExceptObj(GameObject exceptObj, float timescale, bool controlAll)
        {
            _exceptGameObj = exceptObj;
            _timeScale = timescale;
            _controlAll = controlAll;
            _timeEffectParticleSystem = new List<ParticleSystem>();
            _timeEffectAnimators = new List<Animator>();
            addTimeEffectObj(_exceptGameObj);
        }
        public void clearAddons()
        {
            // Counts up from 0 to the list size; Play(true) returns each surviving system and its
            // children to normal playback after manual simulation.
            for (int i = _timeEffectParticleSystem.Count, imax = 0; imax < i; ++imax)
            {
                if (_timeEffectParticleSystem[imax])
                    _timeEffectParticleSystem[imax].Play(true);
            }
            _timeEffectParticleSystem.Clear();
            _timeEffectAnimators.Clear();
            if (_exceptGameObj)
            {
                // Only the agent on the root object is restored.
                UnityEngine.NavMeshAgent nma = _exceptGameObj.GetComponent<UnityEngine.NavMeshAgent>();
                if (nma)
                {
                    if (_selfNavSpeed != -1.0f)
                        nma.speed = _selfNavSpeed;
                    if (_selfNavAcc != -1.0f)
                        nma.acceleration = _selfNavAcc;
                    if (_selfNavAngSpeed != -1.0f)
                        nma.angularSpeed = _selfNavAngSpeed;
                }
            }
        }

        public void addTimeEffectObj(GameObject obj)
        {
            if (!_controlAll)
            {
                PreParticleGameObject ppg = Singleton<ParticlePoolManager>.GetSingleton().getPreParticleGameObject(obj);
                PreDynamicGameModel pdgm = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(obj);
                // A pooled particle object takes precedence over a pooled model, and both supply
                // cached component lists instead of searching the hierarchy.
                if (ppg != null)
                {
                    _timeEffectAnimators.AddRange(ppg.Animators);
                    _timeEffectParticleSystem.AddRange(ppg.ParticleSystems);
                    return;
                }
                else if (pdgm != null)
                {
                    _timeEffectAnimators.AddRange(pdgm.Animators);
                    _timeEffectParticleSystem.AddRange(pdgm.ParticleSystems);
                    return;
                }
                else
                {
                    Animator tempAnimator = null;
                    if ((tempAnimator = obj.GetComponent<Animator>()) != null)
                    {
                        _timeEffectAnimators.Add(tempAnimator);
                    }
                    ParticleSystem tempParticleSystem = null;
                    if ((tempParticleSystem = obj.GetComponent<ParticleSystem>()) != null)
                    {
                        _timeEffectParticleSystem.Add(tempParticleSystem);
                    }
                    // Plain objects are searched recursively, so the Animator and ParticleSystem
                    // on every descendant are collected.
                    Transform t = obj.transform;
                    for (int i = 0, imax = t.childCount; i < imax; ++i)
                    {
                        var child = t.GetChild(i);
                        addTimeEffectObj(child.gameObject);
                    }
                }
            }
        }

        public void update(float deltaTime)
        {
            int temIndex = -1;
            // Animators advance by the deltaTime passed in, while particles below use
            // Time.unscaledDeltaTime whatever deltaTime is.
            int max = _timeEffectAnimators.Count;
            for (int i = 0; i < max; ++i)
            {
                if (_timeEffectAnimators[i])
                {
                    _timeEffectAnimators[i].Update(deltaTime);
                }
                else
                {
                    // Only the last destroyed index found is remembered, so each call removes at
                    // most one destroyed entry and any others go on later calls.
                    temIndex = i;
                }
            }
            if (temIndex != -1)
            {
                _timeEffectAnimators.RemoveAt(temIndex);
            }
            temIndex = -1;
            max = _timeEffectParticleSystem.Count;
            for (int i = 0; i < max; ++i)
            {
                if (_timeEffectParticleSystem[i])
                {
                    // withChildren is false because the tree walk lists child systems on their
                    // own; restart false continues from the current state.
                    _timeEffectParticleSystem[i].Simulate(Time.unscaledDeltaTime, false, false);
                }
                else
                {
                    temIndex = i;
                }
            }
            if (temIndex != -1)
            {
                _timeEffectParticleSystem.RemoveAt(temIndex);
            }
        }
    }

    public class TimeIgnoreFxEffect
    {
        GameObject _exceptGameObj;
        public FxEffect _fxEffect;
        List<ParticleSystem> _timeEffectParticleSystem;
        List<Animator> _timeEffectAnimators;
        public GameObject ExceptGameObj { get { return _exceptGameObj; } }

        public TimeIgnoreFxEffect(FxEffect fxEffect)
        {
            // Only pooled particle objects contribute components; for any other effect object both
            // lists stay empty.
            _exceptGameObj = fxEffect.GetEffectObj();
            _fxEffect = fxEffect;
            _timeEffectParticleSystem = new List<ParticleSystem>();
            _timeEffectAnimators = new List<Animator>();
            addTimeEffectObj(_exceptGameObj);
        }

        public void clearAddons()
        {
            // Unlike TimeEffectExceptObj, nothing is resumed or restored here; the lists are only
            // emptied.
            _timeEffectParticleSystem.Clear();
            _timeEffectAnimators.Clear();
        }
        public void addTimeEffectObj(GameObject obj)
        {
            PreParticleGameObject ppg = Singleton<ParticlePoolManager>.GetSingleton().getPreParticleGameObject(obj);
            if (ppg != null)
            {
                _timeEffectAnimators.AddRange(ppg.Animators);
                _timeEffectParticleSystem.AddRange(ppg.ParticleSystems);
            }
        }

        /// <summary>
        /// 自己循环特效播放
        /// </summary>
        public void UpdateAnimator(float deltaTime)
        {
            // Uses the same removal rule as TimeEffectExceptObj.update: at most one destroyed
            // animator, the last one found, is removed per call.
            int temIndex = -1;
            int max = _timeEffectAnimators.Count;
            for (int i = 0; i < max; ++i)
            {
                if (_timeEffectAnimators[i])
                {
                    _timeEffectAnimators[i].Update(deltaTime);
                }
                else
                {
                    temIndex = i;
                }
            }
            if (temIndex != -1)
            {
                _timeEffectAnimators.RemoveAt(temIndex);
            }
        }

        public void UpdateParticleSystem()
        {
            // Always advances by Time.unscaledDeltaTime, which is why it takes no time argument.
            int temIndex = -1;
            int max = _timeEffectParticleSystem.Count;
            for (int i = 0; i < max; ++i)
            {
                if (_timeEffectParticleSystem[i])
                {
                    // withChildren true, so each listed system also advances its own child
                    // systems.
                    _timeEffectParticleSystem[i].Simulate(Time.unscaledDeltaTime, true, false);
                }
                else
                {
                    temIndex = i;
                }
            }
            if (temIndex != -1)
            {
                _timeEffectParticleSystem.RemoveAt(temIndex);
            }
        }
    }
}
