using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;


namespace EmailVerifyComponent
{
	#region class EmailVerifier ...

    /// <summary>
    /// COM + object that represents email addresses verifier.
    /// </summary>
    [ComVisibleAttribute(true)]
    [GuidAttribute("C4D03654-59FD-47D3-A53F-4B4F5D60CA1E")]
    [ProgIdAttribute("EmailVerifierComponent.IEmailVerifier")]
    public partial class EmailVerifier : IEmailVerifier
    {
        private Engine.SMTP.DirectMailer _Mailer;
        private string				_DomainForHELO;
        private string				_FROM;
        private int					_MaxThreadsCount;
        private string				_PrimaryDNS;
        private Engine.SMTP.Server	_Proxy;
        private string				_SecondaryDNS;
        private static Common.SendingResults	_StatusNames;
        private Engine.SMTP.SMTPTasks _Tasks;
        private int					_Timeout;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static EmailVerifier() {
			// The static constructor runs once, before the first instance is built, so the status
			// table is shared by all verifiers.
			Diagnostics.NetworkSetup.Initialize();

			_StatusNames = new Common.SendingResults();
			// Alert reports and error reports go to the same web report handler.
			Common.ExMgr.handlerSendAlertReport = new Common.ExMgr.DelegateSendWebBugReport(Common.WebReports.SendWebBugReport);
			Common.ExMgr.handlerSendErrorReport = new Common.ExMgr.DelegateSendWebBugReport(Common.WebReports.SendWebBugReport);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EmailVerifier()
        {
			Engine.SMTP.ServersList proxies;

			// If the string table is not loaded, the constructor returns with every field at its
			// default, so _Mailer and _Proxy are null.
			if (!StringTable.IsLoaded(0))
				return;

			Diagnostics.NetworkSetup.Initialize();

			_Mailer = new Engine.SMTP.DirectMailer();
			_DomainForHELO = StringTable.GetString(0);
			_FROM = StringTable.GetString(26);
			_MaxThreadsCount = 40;
			_PrimaryDNS = StringTable.GetString(70);
			_Proxy = new Engine.SMTP.Server();
			_SecondaryDNS = StringTable.GetString(88);
			_Timeout = 60;

			Initialize(this);

			try
			{
				_Mailer.Start();
				_Mailer.SendingType = Engine.SMTP.SendingType.Direct;
				// The thread count is copied here; setting MaxThreadsCount afterwards copies it again.
				_Mailer.ThreadsCount = _MaxThreadsCount;
				// Seconds are converted to milliseconds here, so the default 60 becomes 60000; setting
				// Timeout afterwards converts it again.
				_Mailer.Timeout = _Timeout * 1000;
				// The SOCKS5 list holds _Proxy as its only entry. Verify passes this same list to
				// every Sender it creates.
				proxies = new Engine.SMTP.ServersList();
				proxies.Add(_Proxy);
				_Mailer.Socks5List = proxies;
			}
			catch (System.Exception ex) { Common.ExMgr.Error(ex); }
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		/// <summary>
		/// Validates email address.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Result of validation.</returns>
		public bool EmailAddressIsValid(string address)
		{
			return (Common.EmailTools.IsEmail(address));
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		/// <summary>
		/// Decodes internal result object.
		/// </summary>
		/// <param name="task">SMTP task.</param>
		/// <returns>Result data decoded from SMTP task.</returns>
		internal static Result BuildResult(object task) {
			// The task comes in as object. Anything other than an SMTPTask throws
			// InvalidCastException here.
			Engine.SMTP.SMTPTask smtpTask = (Engine.SMTP.SMTPTask)task;
			Result result;
			Common.SendingResult status;

			result = new Result();
			result.SMTPCode = smtpTask.Reply.IntCode;
			result.SMTPMessage = smtpTask.Reply.Message;
			result.Log = smtpTask.Log.ToString();
			// The status is looked up from both the numeric reply code and the reply text, so one
			// code can map to different statuses.
			status = _StatusNames.Get(result.SMTPCode, result.SMTPMessage);
			result.Code = status.Code;
			result.Name = status.Name;
			result.Description = status.Description;
			return result;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		/// <summary>
		/// Creates a verification task for the email address, adds it to the Tasks list
		/// and queues it for the mailer.
		/// </summary>
		/// <param name="EmailAddress">Valid email address.</param>
		/// <returns>Task object, or null if the task could not be created.</returns>
		public Engine.SMTP.SMTPTask StartVerify(string EmailAddress)
		{
			try
			{
				Engine.SMTP.SMTPTask task;
				Engine.SMTP.SMTPTasks tasks;

				task = new Engine.SMTP.SMTPTask();
				task.SetStatus("", "Task is in queue");
				task.From = _FROM;
				task.DomainForHELO = _DomainForHELO;
				task.PrimaryDNS = _PrimaryDNS;
				task.SecondaryDNS = _SecondaryDNS;
				task.Rcpt = EmailAddress;
				task.Message = "";

				// The lock is entered and exited on one captured reference. If Tasks is null,
				// Monitor.Enter throws and the method returns null.
				tasks = _Tasks;
				Monitor.Enter(tasks);
				try
				{
					// The task joins Tasks before the mailer gets it, so it is listed before any
					// processing can start.
					_Tasks.Add(task);
				}
				finally { Monitor.Exit(tasks); }

				task.Status = ("Task is in queue");
				// The log gets its queue entry before AddTask, so that entry always comes first in
				// the log.
				task.Log.Append("Task is in queue:");
				_Mailer.AddTask(task);
				return task;
			}
			catch (System.Exception ex) { Common.ExMgr.Error(ex); return null; }
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		/// <summary>
		/// Performs validation of email address. If the address is well-formed, component will
		/// try to realize SMTP dialogue with the SMTP server of its domain.
		/// </summary>
		/// <param name="EmailAddress">Valid email address.</param>
		/// <returns>Result object.</returns>
		public IResult Verify(string EmailAddress)
		{
			Common.SendingResult status;
			Result malformedResult;
			Engine.SMTP.Sender sender;
			Engine.SMTP.SMTPTask task;
			IResult result;

			try
			{
				if (EmailAddressIsValid(EmailAddress))
				{
					task = new Engine.SMTP.SMTPTask();
					task.From = _FROM;
					task.DomainForHELO = _DomainForHELO;
					task.PrimaryDNS = _PrimaryDNS;
					task.SecondaryDNS = _SecondaryDNS;
					task.Rcpt = EmailAddress;
					task.Message = "";

					sender = new Engine.SMTP.Sender();

					// When a proxy is in use the one-off task gets the highest priority; in direct
					// mode it gets a scheduled start.
					if (_Mailer.SendingMode != Engine.SMTP.SendingMode.Direct)
						task.SendingMode = Engine.SMTP.TaskSendingMode.HighestPriority;
					else
						task.SendingMode = Engine.SMTP.TaskSendingMode.ScheduledStart;

					sender.Socks5List = _Mailer.Socks5List;
					sender.Timeout = _Mailer.Timeout;
					sender.smtpTask = task;
					task.Sender = sender;
					// TestSend runs on the caller's thread. This task bypasses the mailer queue
					// and is never added to Tasks.
					sender.TestSend();

					result = BuildResult(task);
				}
				else
				{
					// Malformed addresses get status entry 3 without any network dialogue.
					// SMTPCode, SMTPMessage and Log keep the defaults of a new Result.
					status = _StatusNames[3];
					malformedResult = new Result();
					malformedResult.Code = status.Code;
					malformedResult.Name = status.Name;
					malformedResult.Description = status.Description;
					result = malformedResult;
				}
			}
			catch (System.Exception ex) { Common.ExMgr.Error(ex); result = null; }

			return (result);
		}





		/// <summary>
		/// Default domain name of client. Will be used with EHLO, or with HELO verb, when it is necessary.
		/// </summary>
		public string DomainForHELO
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_DomainForHELO); }
			// Tasks read this value when they are created, so a change affects only tasks started
			// afterwards.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _DomainForHELO = value; }
		}

		/// <summary>
		/// Email address of client engine. Will be used with MAIL FROM verb.
		/// </summary>
		public string MailFROM
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_FROM); }
			// Tasks read this value when they are created, so a change affects only tasks started
			// afterwards.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _FROM = value; }
		}

		/// <summary>
		/// Count of threads which executes tasks.
		/// </summary>
		public int MaxThreadsCount
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_MaxThreadsCount); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _MaxThreadsCount = value; _Mailer.ThreadsCount = value; }
		}

		/// <summary>
		/// IP address of primary DNS server.
		/// </summary>
		public string PrimaryDNS
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_PrimaryDNS); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _PrimaryDNS = value; }
		}

		/// <summary>
		/// Host address of proxy server. Will be used if UseProxy has been setted to true.
		/// </summary>
		public string ProxyHost
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Proxy.Host); }
			// This changes the _Proxy entry that the constructor placed in the SOCKS5 list.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _Proxy.Host = value; }
		}

		/// <summary>
		/// Password of proxy server. Will be used if UseProxy has been setted to true.
		/// </summary>
		public string ProxyPassword
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Proxy.Password); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _Proxy.Password = value; }
		}

		/// <summary>
		/// Port of proxy server optional service. Will be used if UseProxy has been setted to true.
		/// </summary>
		public int ProxyPort
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Proxy.Port); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _Proxy.Port = value; }
		}

		/// <summary>
		/// User name of proxy server. Will be used if UseProxy has been setted to true.
		/// </summary>
		public string ProxyUser
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Proxy.User); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _Proxy.User = value; }
		}

		/// <summary>
		/// IP address of secondary DNS server.
		/// </summary>
		public string SecondaryDNS
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_SecondaryDNS); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _SecondaryDNS = value; }
		}

		/// <summary>
		/// See help about interface SMTPTasks object.
		/// </summary>
		public Engine.SMTP.SMTPTasks Tasks
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Tasks); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _Tasks = value; }
		}

		/// <summary>
		/// Timeout of socket operations. (In seconds)
		/// </summary>
		public int Timeout
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Timeout); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _Timeout = value; _Mailer.Timeout = value * 1000; }
		}

		/// <summary>
		/// If you are going to work through proxy server then set it to true
		/// and setup properties: ProxyHost, ProxyPort, ProxyUser, ProxyPassword.
		/// </summary>
		public bool UseProxy
		{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return (_Mailer.SendingMode == Engine.SMTP.SendingMode.ViaSocks5); }
			// False selects Direct mode and true selects ViaSocks5. The getter reads true only in
			// ViaSocks5 mode.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			
			set {
				if (!value)
					_Mailer.SendingMode = Engine.SMTP.SendingMode.Direct;
				else
					_Mailer.SendingMode = Engine.SMTP.SendingMode.ViaSocks5;
			}
		}

	}

    #endregion

}
