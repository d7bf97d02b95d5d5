/*
 * Writes one event log entry per notification, rendering the stored template with the entity
 * values and tagging the entry with the severity, category and event id fixed at construction.
 */
using Enterprise.Common;
using Enterprise.Common.Aop;
using Enterprise.Common.Logging;
using Enterprise.Notifications;
using Enterprise.Notifications.Notifiers;
using Enterprise.Notifications.Transformation;

namespace Common.Notifications {
  public sealed class EventLogNotifier : INotifier {
    private readonly string _category;
    private readonly EventSeverity _entrySeverity;
    private readonly int _eventId;
    private readonly IEventLogLogger _eventLog;
    private readonly string _eventLogTemplate;
    private readonly ITemplateTransformer _templateTransformer;

    public EventLogNotifier(
      [ParameterNotNull] ITemplateTransformer templateTransformer
      , EventSeverity eventSeverity
      , [ParameterNotNull, NotEmpty] string eventLogTemplate
      , IEventLogLogger eventLogLogger
      , int eventId, string category) {
      _entrySeverity = eventSeverity;
      _templateTransformer = templateTransformer;
      _eventLogTemplate = eventLogTemplate;
      _eventLog = eventLogLogger;
      // A negative event id fails this guard before it is stored; zero is accepted.
      Guard.CheckTrue(eventId >= 0, "eventId");
      _eventId = eventId;
      _category = category;
    }

    public void Notify(IEntityValueProvider valueProvider) {
      // The template is transformed again on every call, so each entry reflects the values of the
      // provider passed in.
      _eventLog.Write(
        _templateTransformer.Transform(_eventLogTemplate, valueProvider)
        , _entrySeverity
        , _category
        , _eventId
        );
    }
  }
}
