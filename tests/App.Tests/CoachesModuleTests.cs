using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using CoachesServiceStub;
using DbConnector;
using NordeVio.CoachesModule.Logic;
using Xunit;

namespace App.Tests
{
    public class CoachesModuleTests : IDisposable
    {
        private ServiceHost host = CoachesWebService.Start(ConfigurationManager.AppSettings["CoachesWebServiceAddress"]);

        public void Dispose()
        {
            this.host.Close();
        }

        // Runs a job of the manager and waits for the answer it hands back.
        private static T Answer<T>(Action<Action<T>> job)
        {
            T answer = default(T);
            ManualResetEvent answered = new ManualResetEvent(false);
            job(value => { answer = value; answered.Set(); });
            Assert.True(answered.WaitOne(30000), "no answer");
            return answer;
        }

        [Fact]
        public void LogsInWithTheAccountsPassword()
        {
            Coach admin = Answer<Coach>(done => CoachesModuleManager.Instance.Login("admin", "admin", done));
            Assert.True(admin.IsAdmin);
            Assert.Null(Answer<Coach>(done => CoachesModuleManager.Instance.Login("admin", "wrong", done)));
        }
    }
}
