/*
 * Holds one shared object that hands out the configuration and data repository for the poker
 * system of the current database. Each of the four objects is built on first access and then
 * reused. The two GetCurrent methods choose between the PT3 and PT4 object by reading
 * LBSettings.CurrentDB, so that setting must be set before either is called.
 */
using System;
using LeakBuster.BL.Env.Configs;
using LeakBuster.BL.Enums;
using LeakBuster.BL.DataRepo;

namespace LeakBuster.BL.Env
{
    public class AppEnv
    {
        /// <summary>
        /// Created once, when the class is first used; with the private constructor below, Instance
        /// is the only way to reach an AppEnv.
        /// </summary>
        private static readonly AppEnv instance = new AppEnv();

        private BaseConfig pt3Config;
        private BaseConfig pt4Config;

        private DataRepository pt3Repository;
        private DataRepository pt4Repository;

        public BaseConfig Pt3Config
        {
            get
            {
                // The ?? with assignment builds the PT3 configuration on the first read and
                // returns that same object on every later read.
                return pt3Config ?? (pt3Config = new Pt3ConfigImpl.Pt3IniConfig());
            }
        }

        public BaseConfig Pt4Config
        {
            get
            {
                return pt4Config ?? (pt4Config = new Pt4ConfigImpl.Pt4Configuration());
            }
        }

        public DataRepository Pt3Repository
        {
            get
            {
                return pt3Repository ?? (pt3Repository = new Pt3DataRepo.Pt3DataRepository());
            }
        }

        public DataRepository Pt4Repository
        {
            get
            {
                return pt4Repository ?? (pt4Repository = new PlayerData.CurrentPlayerProvider());
            }
        }

        public static AppEnv Instance
        {
            get
            {
                return instance;
            }
        }

        private AppEnv()
        {
        }

        public BaseConfig GetCurrentConfig()
        {
            // When CurrentDB is null, the ?. gives null, which matches no case and falls to
            // default, so a missing database throws just as an unknown type does.
            switch (LBSettings.CurrentDB?.PokerSystemType)
            {
                case PokerSystemType.PT3:
                    {
                        return Pt3Config;
                    }
                case PokerSystemType.PT4:
                    {
                        return Pt4Config;
                    }
                default:
                    {
                        throw new NotImplementedException("Unknown poker system type");
                    }
            }
        }

        public DataRepository GetCurrentRepository()
        {
            switch (LBSettings.CurrentDB?.PokerSystemType)
            {
                case PokerSystemType.PT3:
                    {
                        return Pt3Repository;
                    }
                case PokerSystemType.PT4:
                    {
                        return Pt4Repository;
                    }
                default:
                    {
                        throw new NotImplementedException("Unknown poker system type");
                    }
            }
        }

        public DBInfo GetCurrentDatabase()
        {
            return null;
        }
    }

}
