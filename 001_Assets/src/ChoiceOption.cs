/*
 * Wraps a routine factory for Boo's ICallable: Invoke and Call each run the factory afresh and
 * return its IEnumerator, and Call ignores its arguments.
 */
using System;
using System.Collections;
using Boo.Lang;

// A callable that starts a routine (a story choice, a retry): called, it hands back the routine's IEnumerator.
public sealed class ChoiceOption : ICallable
{
	private readonly Func<IEnumerator> routine;

	public ChoiceOption(Func<IEnumerator> routine)
	{
		this.routine = routine;
	}

	public IEnumerator Invoke()
	{
		return routine();
	}

	public object Call(object[] args)
	{
		return routine();
	}
}
