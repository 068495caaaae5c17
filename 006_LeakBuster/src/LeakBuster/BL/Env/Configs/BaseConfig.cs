/*
 * Base for poker-system configurations that meets IDatabaseConfiguration; every member is virtual
 * and throws NotImplementedException, so a subclass must override each member its callers use.
 */
using System;
using System.Collections.Generic;
using LeakBuster.BL.Enums;
using PokerConfiguration;

namespace LeakBuster.BL.Env.Configs
{
    public class BaseConfig : IDatabaseConfiguration
    {
        public virtual List<DBInfo> AllDatabases
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public virtual String GetConfigPath()
        {
            throw new NotImplementedException();
        }
        public virtual String GetPokerSystemDataPath()
        {
            throw new NotImplementedException();
        }
        public virtual void Init()
        {
            throw new NotImplementedException();
        }
    }
}
