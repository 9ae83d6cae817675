/*
 * Contract for processing tickets, either a single incoming one or tickets in general with no
 * input.
 */
using System.Data.SqlClient;
using PARISMessage;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Util;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;


namespace PARISMessageHandler
{
    interface ITicketHandler
    {
        /// <summary>
        /// The bool reports whether the given ticket was handled.
        /// </summary>
        bool HandleIncomingTicket(PARISTicket ticket);
        void HandleTickets();
    }
}
