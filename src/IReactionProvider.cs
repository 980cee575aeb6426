/*
 * Supplies a factory for reactor coroutines and writes and reads its settings as XML elements.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml.Linq;

public interface IReactionProvider
{
    Func<IEnumerator> GetReactorLogic();

    void Serialize(XElement xml);

    void Deserizalie(XElement xml);
}
