/*
 * Queues file contents by file name and hands them to a subclass's PublishFile on a background
 * long-running task. Publish keeps only the latest bytes for each name and drops calls made while
 * stopped. Start marks the publisher Running under a lock, runs the StartInternal hook, then
 * launches the loop unless a Stop came in meanwhile. Stop flips the status, discards queued files,
 * cancels the loop and waits briefly for it. Status changes and LastError changes raise
 * StatusChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
	public abstract class FilePublisherBase : IFilePublisher, IDisposable
	{
		protected static readonly ILogger Logger = LoggerManager.GetLogger<FilePublisherBase>();

		private readonly object startupLock = new object();

		/// <summary>
		/// A newer Publish for the same name replaces content not yet sent, so only the most recent
		/// bytes for each file get written.
		/// </summary>
		private readonly ConcurrentDictionary<string, byte[]> publishingQueue = new ConcurrentDictionary<string, byte[]>();

		private Task publishingTask;

		private CancellationTokenSource publishingCancellationTokenSource;

		private string lastError;

		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces")]
		public Guid ConnectionId { get; }

		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces")]
		public FilePublisherStatus Status { get; private set; }

		protected string Title { get; }

		public string LastError
		{
			get { return this.lastError; }
			set
			{
				// The event fires only on a real change, so the loop clearing an already empty
				// error after each success raises nothing.
				if (this.lastError != value)
				{
					this.lastError = value;
					this.RaiseStatusChanged();
				}
			}
		}

		protected FilePublisherBase(Guid connectionId, string title)
		{
			Guard.ArgumentNotDefault(connectionId, nameof(connectionId));
			Guard.ArgumentNotEmptyOrWhiteSpace(title, nameof(title));

			this.Status = FilePublisherStatus.Stopped;

			this.ConnectionId = connectionId;
			this.Title = title;

			this.LastError = string.Empty;
		}

		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces")]
		public void Publish(string fileName, byte[] content)
		{
			// While stopped, content is dropped rather than buffered, and the argument guards
			// below are skipped.
			if (this.Status == FilePublisherStatus.Stopped)
			{
				return;
			}

			Guard.ArgumentNotEmptyOrWhiteSpace(fileName, nameof(fileName));
			Guard.ArgumentNotEmpty(content, nameof(content));

			this.publishingQueue.AddOrUpdate(
				fileName,
				content,
				(a, b) => content);
		}

		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces")]
		public void Start()
		{
			// This runs before the Running check, so calling Start on a running publisher still
			// clears the error.
			this.LastError = string.Empty;

			CancellationTokenSource cancellationTokenSource;
			lock (this.startupLock)
			{
				if (this.Status == FilePublisherStatus.Running)
				{
					return;
				}

				this.Status = FilePublisherStatus.Running;
				cancellationTokenSource = new CancellationTokenSource();
				// A fresh source per run, also kept locally, lets the second lock detect that a
				// Stop, or a Stop followed by another Start, replaced it.
				this.publishingCancellationTokenSource = cancellationTokenSource;
			}

			this.RaiseStatusChanged();

			try
			{
				this.StartInternal();
			}
			catch (Exception ex)
			{
				this.LastError = ex.Message;
				Logger.Error(ex, "Error when starting publisher [{0}].", this.Title);
				this.RaiseStatusChanged();
			}

			lock (this.startupLock)
			{
				// A Stop that ran since the first lock leaves nothing to launch.
				if (this.Status != FilePublisherStatus.Running || this.publishingCancellationTokenSource != cancellationTokenSource)
				{
					return;
				}

				// LongRunning suits a loop that polls and sleeps for the whole run.
				this.publishingTask = Task.Factory.StartNew(
					this.ProcessQueue,
					cancellationTokenSource.Token,
					TaskCreationOptions.LongRunning,
					TaskScheduler.Current);
			}

			Logger.Notice("Publisher [{0}] started.", this.Title);
		}

		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces")]
		public void Stop()
		{
			lock (this.startupLock)
			{
				if (this.Status != FilePublisherStatus.Running)
				{
					return;
				}

				// Only the caller that flips Running to Stopped goes on to the teardown;
				// concurrent or repeated Stop calls return above.
				this.Status = FilePublisherStatus.Stopped;
			}

			this.StopInternal();

			this.LastError = string.Empty;

			this.RaiseStatusChanged();

			this.publishingQueue.Clear();

			this.publishingCancellationTokenSource?.Cancel();

			// The task is disposed only if it finishes within 3000 ms; otherwise the reference is
			// simply dropped.
			if (this.publishingTask?.Wait(3000) == true)
			{
				this.publishingTask?.Dispose();
			}

			this.publishingCancellationTokenSource?.Dispose();
			this.publishingCancellationTokenSource = null;
			this.publishingTask = null;

			Logger.Notice("Publisher [{0}] stopped.", this.Title);
		}

		public event EventHandler StatusChanged;

		private void ProcessQueue()
		{
			var cancellationToken = this.publishingCancellationTokenSource.Token;
			while (!cancellationToken.IsCancellationRequested)
			{
				foreach (string fileName in this.publishingQueue.Keys)
				{
					// TryRemove can fail when Stop cleared the queue after the keys were read.
					if (this.publishingQueue.TryRemove(fileName, out var content))
					{
						Logger.Debug("Publishing to '{0}'.", this.Title);

						try
						{
							this.PublishFile(fileName, content);
							this.LastError = string.Empty;
						}
						catch (Exception ex)
						{
							Logger.Error(ex, "[{0}] Error when publishing.", this.Title);
							this.LastError = ex.Message;
						}
					}

					// Checking after each file lets a Stop end the loop without waiting out the
					// rest of the pass.
					if (cancellationToken.IsCancellationRequested)
					{
						return;
					}
				}

				// A 100 ms pause between passes over the queue.
				Thread.Sleep(100);
			}
		}

		protected virtual void StopInternal()
		{
		}

		protected virtual void StartInternal()
		{
		}

		public void Dispose()
		{
			// On an already stopped publisher, Stop returns at its status check.
			this.Stop();
		}

		/// <summary>
		/// Called on the background thread, one file at a time; an exception is logged and its
		/// message stored in LastError.
		/// </summary>
		protected abstract void PublishFile(string fileName, byte[] content);

		private void RaiseStatusChanged() => this.StatusChanged?.Invoke(this, EventArgs.Empty);
	}
}
