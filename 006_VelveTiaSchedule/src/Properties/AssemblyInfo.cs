// log4net reads its settings ("ScheduleLog") from the service's .config file, once: the service rewrites that
// file itself (AutoXps_TimeToRunScheduleSwitch), which must not reset the log.
[assembly: log4net.Config.XmlConfigurator]
