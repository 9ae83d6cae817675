/*
 * Runs the named query Delete_Logged_In_Users through an NHibernate session, either one held from
 * the constructor or one passed to the static overload.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Linq;

namespace VelbeRo
{
    public class C2A2MethodsExecutor
    {
        ISession session;

        public C2A2MethodsExecutor(ISession session)
        {
            this.session = session;
        }

        public void Delete_Logged_In_Users()
        {
            // Calling List() is what executes the named query, and its result is discarded.
            session.GetNamedQuery("Delete_Logged_In_Users").List();
            
        }

        public static void Delete_Logged_In_Users(ISession session)
        {
            session.GetNamedQuery("Delete_Logged_In_Users").List();
            
        }
    }
}
