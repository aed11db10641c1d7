/*
 * Keeps Skill objects keyed by integer id and ticks them every frame. Update also disposes of and
 * drops any skill that reports IsDead after its tick.
 */
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class SkillManager : Singleton<SkillManager>
    {
        Dictionary<int, Skill> skills = new Dictionary<int, Skill>();

        /// <summary>
        /// Ids of dead skills collected during Update. Removal waits until after the loop, because
        /// changing the dictionary while enumerating it would throw.
        /// </summary>
        List<int> deleteSkills = new List<int>();

        public void Add(int id, Skill skill)
        {
            // An id that is already present is rejected with ArgumentException instead of
            // replacing the stored skill.
            if (skills.ContainsKey(id))
            {
                throw new ArgumentException("The skill " + id + " exist.");
            }

            skills[id] = skill;
        }

        public void Destory(int id)
        {
            if (skills.ContainsKey(id))
            {
                skills[id].Dispose();
            }
            // Remove does nothing for an unknown id, so destroying a missing skill has no effect.
            skills.Remove(id);
        }

        public void DestoryAll()
        {
            foreach (var kv in skills.Values)
            {
                kv.Dispose();
            }
            skills.Clear();
        }


        public void FixedUpdate(float deltaTime)
        {

            foreach (var kv in skills)
            {
                kv.Value.FixedUpdate(deltaTime);
            }


        }


        public void Update(float deltaTime)
        {

            foreach (var kv in skills)
            {
                kv.Value.Update(deltaTime);

                if (kv.Value.IsDead)
                {
                    deleteSkills.Add(kv.Key);
                }

            }

            if (deleteSkills.Count != 0)
            {
                foreach (var key in deleteSkills)
                {
                    skills[key].Dispose();
                    skills.Remove(key);
                }
                deleteSkills.Clear();
            }
        }
    }
}
