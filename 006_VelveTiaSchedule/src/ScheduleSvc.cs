/*
 * Runs the scheduling work as a Windows service. OnStart first calls AdminsBLL.SystemTest and,
 * after logging a message for the kind of database, rethrows any failure, so the service does not
 * start without a working database. It then starts Schedule and AutoSyncSchedule, each in its own
 * try, so one failing still lets the other start. OnStop stops both in the same way.
 */
using log4net;
using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Dal;
using System;
using System.Configuration.Install;
using System.Messaging;
using System.ServiceProcess;
namespace VelveTia.Schedule
{
    public class ScheduleSvc : ServiceBase
    {
        private readonly ILog log = LogManager.GetLogger("ScheduleLog");
        private Schedule _schedule;
        private AutoSyncSchedule _autoSyncSchedule;
        private System.ComponentModel.IContainer components;
        public ScheduleSvc()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            log.Info("protected override void OnStart(string[] args)");
            try
            {
                AdminsBLL.SystemTest();
            }
            catch (System.Data.SqlClient.SqlException error)
            {
                log.Error("connect ms sql error.", error);
                throw error;
            }
            catch (System.Data.Odbc.OdbcException error)
            {
                log.Error("connect my sql error.", error);
                throw error;
            }
            catch (System.Data.OleDb.OleDbException error)
            {
                log.Error("connect access error.", error);
                throw error;
            }
            catch (Exception error)
            {
                log.Error("can not connect db.", error);
                throw error;
            }
            try
            {
                _schedule = new Schedule();
                _schedule.Run();
                log.Info("Schedule service is runing normally.");
            }
            catch (Exception error)
            {
                // Only logged, so a scheduler that fails to start does not stop the service from
                // starting.
                log.Error("schedule run method start error.", error);
            }
            try
            {
                _autoSyncSchedule = new AutoSyncSchedule();
                _autoSyncSchedule.Run();
            }
            catch (Exception error)
            {
                log.Error("auto sync schedule start error.", error);
            }
        }

        protected override void OnStop()
        {
            log.Info("protected override void OnStop()");
            try
            {
                // If OnStart failed before assigning this field, the resulting exception is caught
                // and logged, and the auto sync stop below still runs.
                _schedule.Stop();
                log.Info("Schedule Stopped.");
            }
            catch (Exception error)
            {
                log.Error("Schedule Stop Error.", error);
            }
            try
            {
                _autoSyncSchedule.Stop();
                log.Info("autoSyncSchedule Stopped.");
            }
            catch (Exception error)
            {
                log.Error("autoSyncSchedule Stop Error.", error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is released only on a managed
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = "Service1";
        }
    }
}
