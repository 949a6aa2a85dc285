/*
 * Contract for components that switch their content between two languages; extending
 * IEventSystemHandler lets ExecuteEvents dispatch these calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface ILocalLanguage : IEventSystemHandler
{
    void ToEN();
    void ToCN();
}
