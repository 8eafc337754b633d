/*
 * Queues tasks and drains them on background threads, each of which runs one Sender per task on
 * its own thread. The lock on _Queue guards the queue, _Started and _Running, and no thread starts
 * before Start.
 */
using System.Collections.Generic;
using System.Threading;

namespace Engine.SMTP
{
	/// <summary>
	/// Runs the tasks added to it, each through a Sender, on up to ThreadsCount threads at once.
	/// </summary>
	public class DirectMailer
	{
		private readonly Queue<SMTPTask> _Queue = new Queue<SMTPTask>();
		private bool _Started;
		private int _Running;

		public SendingType SendingType { get; set; }
		public SendingMode SendingMode { get; set; }
		public ServersList Socks5List { get; set; }
		public int ThreadsCount { get; set; } = 1;
		/// <summary>
		/// Timeout of socket operations, in milliseconds.
		/// </summary>
		public int Timeout { get; set; } = 60000;

		public void Start()
		{
			lock (_Queue)
				_Started = true;
			StartThreads();
		}

		public void AddTask(SMTPTask task)
		{
			lock (_Queue)
				_Queue.Enqueue(task);
			StartThreads();
		}

		private void StartThreads()
		{
			// A thread is added only while fewer than ThreadsCount run and fewer run than tasks
			// wait, so 3 queued tasks with ThreadsCount 2 start 2 threads.
			lock (_Queue)
				for (; _Started && _Running < ThreadsCount && _Running < _Queue.Count; _Running++)
					new Thread(Run) { IsBackground = true }.Start();
		}

		private void Run()
		{
			while (true)
			{
				SMTPTask task;
				lock (_Queue)
				{
					if (_Queue.Count == 0)
					{
						// Because this happens under the lock, a task that AddTask enqueues is
						// either dequeued here or gets a new thread.
						_Running--;
						return;
					}
					task = _Queue.Dequeue();
				}
				task.SendingMode = SendingMode == SendingMode.Direct ? TaskSendingMode.ScheduledStart : TaskSendingMode.HighestPriority;
				task.Sender = new Sender { Socks5List = Socks5List, smtpTask = task, Timeout = Timeout };
				task.Sender.TestSend();
			}
		}
	}
}
