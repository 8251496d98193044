using dralaria.boilerplate.data.enumeration;
using dralaria.boilerplate.data.model;
using dralaria.brivirio.module.brivirio_api.models;
using dralaria.brivirio.module.interfaces;
using dralaria.primitives.dto;
using dralaria.primitives.service.interfaces;
using ITV.Misc;
using System.Collections.Concurrent;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;

namespace dralaria.brivirio.module.services.handlers
{
    /// <summary>
    /// Base class for BRIVIRIO handler
    /// </summary>
    /// <remarks>
    /// The class contains some methiods to communicate with BRIVIRIO.
    /// </remarks>
    internal class BrivirioHandler
    {
        protected readonly IStringLocalizer _localizer;

        /// <summary>
        /// Standard .net logging event Id 
        /// </summary>
        protected static EventId LogID
        {
            get
            {
                return new EventId(4, "brivirio");
            }
        }

        public BrivirioHandler(IStringLocalizer localizer)
        {
            _localizer = localizer;
        }

        /// <summary>
        /// Sends message about progress of passing personal data
        /// </summary>
        /// <param name="context">shared between multiple requests context (to send message to BRIVIRIO)</param>
        /// <param name="message">message that came from BRIVIRIO</param>
        /// <param name="progress">progress in context of personal data</param>
        /// <param name="currentProgress">current progress (to avoid message flooding)</param>
        /// <returns>updated current progress</returns>
        protected async Task<float> processMessage(IContextBRIVIRIO context, Msg message, Progression progress, float currentProgress)
        {
            // Sends when progress is zero (start or failure before any data) or has risen past the
            // last sent value; repeated or falling percentages are dropped. For example last sent
            // 40 and new 40 sends nothing, new 55 sends and 55 is returned.
            if ((progress.Percentage == 0) || (currentProgress < progress.Percentage))
                await processMessage(context, message, "personal_data", progress.ToString(), progress.Percentage, progress.Error == DataError.Ok);
            // Returned even when nothing was sent, so the caller's current progress always tracks
            // the latest report.
            return progress.Percentage;
        }

        /// <summary>
        /// Sends message about progress of passing configuration data
        /// </summary>
        /// <param name="context">shared between multiple requests context (to send message to BRIVIRIO)</param>
        /// <param name="message">message that came from BRIVIRIO</param>
        /// <param name="progress">progress in context of configuration data</param>
        /// <param name="currentProgress">current progress (to avoid message flooding)</param>
        /// <returns>updated current progress</returns>
        protected async Task<float> processMessage(IContextBRIVIRIO context, Msg message, ConfigProgress progress, float currentProgress)
        {
            // Any change in percent is sent, including a drop; only an exact repeat is suppressed.
            if (currentProgress != progress.Percent)
                await processMessage(context, message, "config_data", $"{progress.Percent}%", progress.Percent, progress.Error == "");
            return progress.Percent;
        }

        /// <summary>
        /// Base method to convert progress of data transformation to message with paramaters
        /// </summary>
        /// <param name="context">shared between multiple requests context (to send message to BRIVIRIO)</param>
        /// <param name="message">message that came from BRIVIRIO</param>
        /// <param name="dataType">type of data (personal data or configuration)</param>
        /// <param name="progressionMessage">full progress as string message</param>
        /// <param name="percentage">progress in percents of data passing</param>
        /// <param name="isSuccess">flag that is set only if data transformation is finished successfully</param>
        protected async Task processMessage(IContextBRIVIRIO context, Msg message, string dataType, string progressionMessage, float percentage, bool isSuccess)
        {
            // The action name carries the outcome: SYS_INFO on success, ERROR otherwise.
            var msg = new Msg(message.SourceType, message.SourceId, isSuccess ? "SYS_INFO" : "ERROR");
            string param0 = null!;
            // Exactly 100 gives the final form with success or fail, above zero adds the progress
            // word, zero or below sends only the type and the message.
            if (percentage == 100)
                param0 = $"[{_localizer["write"]}:{_localizer[dataType]}] ({(isSuccess ? _localizer["success"] : _localizer["fail"])}) {progressionMessage}";
            else if (percentage > 0)
                param0 = $"[{_localizer["write"]}:{_localizer[dataType]}] {_localizer["progress"]} {progressionMessage}";
            else
                param0 = $"[{_localizer["write"]}:{_localizer[dataType]}] {progressionMessage}";
            // The unit reads the text from param0.
            msg.SetParam("param0", param0);
            await context.Send(msg);
        }

        /// <summary>
        /// Sends message with result of "PerformAction"
        /// </summary>
        /// <param name="context">shared between multiple requests context (to send message to BRIVIRIO)</param>
        /// <param name="Id">BRIVIRIO parameters (type and id)</param>
        /// <param name="message">PerformAction result</param>
        /// <param name="token">Cancellation token</param>
        protected async ValueTask sendPerformActionResult(IContextBRIVIRIO context, BrivirioId Id, dralaria.primitives.poco.interfaces.IMessage message, CancellationToken token)
        {
            var tag = new Msg(Id.Type, Id.Id, "SYS_INFO");
            // Every setting of the result is copied as a parameter before date, time and param0,
            // so a setting with one of those names is overwritten by them.
            foreach (string key in message.Settings.Names)
            {
                tag.SetParam<object>(key, message.Settings[key]);
            }
            // The creation time is converted to local time and split into "date" and "time"
            // parameters.
            tag.SetParamAsDateTime(message.WasCreated.ToLocalTime(), "date", "time");
            // param0 is set only when the description has visible text.
            if (!string.IsNullOrWhiteSpace(message.Description))
                tag.SetParam("param0", message.Description);
            await context.Send(tag);
        }


        /// <summary>
        /// Sends info message
        /// </summary>
        /// <param name="context">shared between multiple requests context (to send message to BRIVIRIO)</param>
        /// <param name="Id">BRIVIRIO parameters (type and id)</param>
        /// <param name="descrtiption">message of event</param>
        /// <param name="token">Cancellation token</param>
        protected async ValueTask sendMessage(IContextBRIVIRIO context, BrivirioId Id, string descrtiption, CancellationToken token)
        {
            var tag = new Msg(Id.Type, Id.Id, "SYS_INFO");
            tag.SetParam("param0", descrtiption);
            await context.Send(tag);
        }

        /// <summary>
        /// Sends error message
        /// </summary>
        /// <param name="context">shared between multiple requests context (to send message to BRIVIRIO)</param>
        /// <param name="Id">BRIVIRIO parameters (type and id)</param>
        /// <param name="descrtiption">message of error</param>
        /// <param name="token">Cancellation token</param>
        protected async ValueTask sendError(IContextBRIVIRIO context, BrivirioId Id, string descrtiption, CancellationToken token)
        {
            var tag = new Msg(Id.Type, Id.Id, "ERROR");
            tag.SetParam("param0", descrtiption);
            await context.Send(tag);
        }

        /// <summary>
        /// Makes text fit param0: newlines become spaces, null becomes empty, and the result is
        /// trimmed.
        /// </summary>
        protected static string sanitizeParam0(string param0)
        {
            param0 = param0?.Replace(Environment.NewLine, " ") ?? string.Empty; 
            param0 = param0.Trim();
            // Longer than 255 characters is cut to 252 plus "...", so the result is at most 255;
            // for example 300 characters give 252 plus three dots.
            param0 = param0.Length > 255 ? param0[..252] + "..." : param0;
            return param0;
        }

        /// <summary>
        /// Removes the uid's task entry only while it still holds the task with this token, so an
        /// ending task leaves a newer request's entry for the same uid in place.
        /// </summary>
        protected static void removeTask(ConcurrentDictionary<string, ConfigTask> tasks, string uid, CancellationToken token)
        {
            if (tasks.TryGetValue(uid, out var task) && task.CancellationSource.Token == token)
                tasks.TryRemove(KeyValuePair.Create(uid, task));
        }
    }
}
