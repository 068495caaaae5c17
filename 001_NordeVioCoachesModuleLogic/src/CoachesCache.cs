using System;
using System.Collections.Generic;
using System.Linq;
using DbConnector;

namespace NordeVio.CoachesModule.Logic
{
    /// <summary>
    /// The coaches the client has received, by id, each marked whether it holds the full profile (articles, videos,
    /// feedback) or only what the list brings. Reached from the view's thread and from the service's callbacks.
    /// </summary>
    internal class CoachesCache
    {
        private static CoachesCache instance;
        private readonly Dictionary<int, Coach> coaches = new Dictionary<int, Coach>();
        private readonly HashSet<int> full = new HashSet<int>();

        public static CoachesCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CoachesCache();
                }
                return instance;
            }
        }

        /// <summary>Replaces the cached coaches with the given ones.</summary>
        public void Fill(Coach[] coaches, bool hasAllData)
        {
            lock (this.coaches)
            {
                this.coaches.Clear();
                this.full.Clear();
                foreach (Coach coach in coaches ?? new Coach[0])
                    this.AddCoach(coach, hasAllData);
            }
        }

        public bool HasAllCachedData(Coach coach)
        {
            lock (this.coaches)
            {
                return this.full.Contains(coach.Id);
            }
        }

        public Coach GetCachedCoach(int id)
        {
            lock (this.coaches)
            {
                Coach coach;
                this.coaches.TryGetValue(id, out coach);
                return coach;
            }
        }

        /// <summary>Adds the coach or replaces the cached one of the same id.</summary>
        public void AddCoach(Coach coach, bool hasAllData)
        {
            if (coach == null)
                return;
            lock (this.coaches)
            {
                this.coaches[coach.Id] = coach;
                if (hasAllData)
                    this.full.Add(coach.Id);
                else
                    this.full.Remove(coach.Id);
            }
        }

        public Coach GetByLogin(string login)
        {
            lock (this.coaches)
            {
                return this.coaches.Values.FirstOrDefault(c => c.Login == login);
            }
        }

        public void RemoveCoach(int id)
        {
            lock (this.coaches)
            {
                this.coaches.Remove(id);
                this.full.Remove(id);
            }
        }
    }
}
