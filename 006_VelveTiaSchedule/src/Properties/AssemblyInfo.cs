// log4net reads its settings ("ScheduleLog") from the service's .config file.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
