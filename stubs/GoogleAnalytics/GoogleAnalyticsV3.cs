// Stand-in for the Google Analytics v3 plug-in (GoogleAnalyticsV3 and its hit builders): a plain recording
// stand-in. Nothing leaves the machine: each hit logged is kept in Hits as its parameters (hit type first).
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class HitBuilder<T> where T : HitBuilder<T>
{
    internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    internal T With(string key, object value)
    {
        parameters[key] = value;
        return (T)this;
    }

    public T SetCustomDimension(int dimensionNumber, string value)
    {
        return With("cd" + dimensionNumber, value);
    }

    public T SetCustomMetric(int metricNumber, string value)
    {
        return With("cm" + metricNumber, value);
    }
}

public class AppViewHitBuilder : HitBuilder<AppViewHitBuilder>
{
    public AppViewHitBuilder SetScreenName(string screenName)
    {
        return With("screenName", screenName);
    }
}

public class EventHitBuilder : HitBuilder<EventHitBuilder>
{
    public EventHitBuilder SetEventCategory(string category)
    {
        return With("eventCategory", category);
    }

    public EventHitBuilder SetEventAction(string action)
    {
        return With("eventAction", action);
    }

    public EventHitBuilder SetEventLabel(string label)
    {
        return With("eventLabel", label);
    }

    public EventHitBuilder SetEventValue(long value)
    {
        return With("eventValue", value);
    }
}

public class ExceptionHitBuilder : HitBuilder<ExceptionHitBuilder>
{
    public ExceptionHitBuilder SetExceptionDescription(string description)
    {
        return With("exceptionDescription", description);
    }

    public ExceptionHitBuilder SetFatal(bool fatal)
    {
        return With("fatal", fatal);
    }
}

public class TimingHitBuilder : HitBuilder<TimingHitBuilder>
{
    public TimingHitBuilder SetTimingCategory(string category)
    {
        return With("timingCategory", category);
    }

    public TimingHitBuilder SetTimingInterval(long interval)
    {
        return With("timingInterval", interval);
    }

    public TimingHitBuilder SetTimingName(string name)
    {
        return With("timingName", name);
    }

    public TimingHitBuilder SetTimingLabel(string label)
    {
        return With("timingLabel", label);
    }
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public readonly List<Dictionary<string, object>> Hits = new List<Dictionary<string, object>>();

    private bool sessionStarted;

    public void StartSession()
    {
        sessionStarted = true;
        Record("session", new Dictionary<string, object> { { "sessionControl", "start" } });
    }

    private void Record(string hitType, Dictionary<string, object> parameters)
    {
        Dictionary<string, object> hit = new Dictionary<string, object>();
        hit["hitType"] = hitType;
        hit["inSession"] = sessionStarted;
        foreach (KeyValuePair<string, object> p in parameters)
        {
            hit[p.Key] = p.Value;
        }
        Hits.Add(hit);
    }

    public void LogScreen(AppViewHitBuilder builder)
    {
        // A builder with no screen name is still recorded here, whereas the plug-in's LogScreen
        // logs an error and sends nothing for such a hit.
        Record("screenview", builder.parameters);
    }

    public void LogEvent(EventHitBuilder builder)
    {
        // A hit lacking its event category or action is still recorded here, unlike the plug-in,
        // whose LogEvent logs an error and drops such a hit.
        Record("event", builder.parameters);
    }

    public void LogException(ExceptionHitBuilder builder)
    {
        Record("exception", builder.parameters);
    }

    public void LogTiming(TimingHitBuilder builder)
    {
        Record("timing", builder.parameters);
    }

    public void LogTiming(string category, long interval, string name, string label)
    {
        LogTiming(new TimingHitBuilder().SetTimingCategory(category).SetTimingInterval(interval).SetTimingName(name).SetTimingLabel(label));
    }

    public void LogTransaction(string transactionId, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        Record("transaction", new Dictionary<string, object>
        {
            { "transactionId", transactionId }, { "affiliation", affiliation }, { "revenue", revenue },
            { "tax", tax }, { "shipping", shipping }, { "currencyCode", currencyCode }
        });
    }

    public void LogItem(string transactionId, string name, string sku, string category, double price, long quantity, string currencyCode)
    {
        Record("item", new Dictionary<string, object>
        {
            { "transactionId", transactionId }, { "name", name }, { "sku", sku }, { "category", category },
            { "price", price }, { "quantity", quantity }, { "currencyCode", currencyCode }
        });
    }
}
