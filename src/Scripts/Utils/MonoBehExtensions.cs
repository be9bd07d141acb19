/// <summary>
/// Lets callers pass a method instead of a string name to Unity's Invoke, CancelInvoke,
/// InvokeRepeating and string-based coroutine calls. Each wrapper forwards task.Method.Name, so the
/// named method must exist on monoBeh itself, and the delegate's own target object is ignored. The
/// Reinvoke variants cancel pending calls of that name first, so a new delay replaces earlier ones
/// instead of adding to them. Coroutines started by name here are stopped by name, which is why
/// StartCoroutine and StopCoroutine come in matching forms.
/// </summary>
public static class MonoBehExtensions
{
    public delegate void Task();
    public delegate System.Collections.IEnumerator CoroutineTask();

    public static void Invoke(this UnityEngine.MonoBehaviour monoBeh, Task task, float newTime)
    {
        monoBeh.Invoke(task.Method.Name, newTime);
    }

    public static void Reinvoke(this UnityEngine.MonoBehaviour monoBeh, Task task, float newTime)
    {
        System.String funcName = task.Method.Name;
        monoBeh.CancelInvoke(funcName);
        monoBeh.Invoke(funcName, newTime);
    }

    public static void Reinvoke(this UnityEngine.MonoBehaviour monoBeh, System.String funcName, float newTime)
    {
        monoBeh.CancelInvoke(funcName);
        monoBeh.Invoke(funcName, newTime);
    }

    public static void CancelInvoke(this UnityEngine.MonoBehaviour monoBeh, Task task)
    {
        monoBeh.CancelInvoke(task.Method.Name);
    }

    public static void InvokeRepeating(this UnityEngine.MonoBehaviour monoBeh, Task task, float delay, float rate)
    {
        monoBeh.InvokeRepeating(task.Method.Name, delay, rate);
    }

    public static void ReinvokeRepeating(this UnityEngine.MonoBehaviour monoBeh, Task task, float delay, float rate)
    {
        System.String funcName = task.Method.Name;
        monoBeh.CancelInvoke(funcName);
        monoBeh.InvokeRepeating(funcName, delay, rate);
    }

    public static void StartCoroutine(this UnityEngine.MonoBehaviour monoBeh, CoroutineTask task)
    {
        monoBeh.StartCoroutine(task.Method.Name);
    }

    public static void StopCoroutine(this UnityEngine.MonoBehaviour monoBeh, CoroutineTask task)
    {
        monoBeh.StopCoroutine(task.Method.Name);
    }

    /// <summary>
    /// The null check lets callers pass a coroutine handle that was never started.
    /// </summary>
    public static void StopCoroutineSafe(this UnityEngine.MonoBehaviour dispatcher, System.Collections.IEnumerator routine)
    {
        if (routine != null)
        {
            dispatcher.StopCoroutine(routine);
        }
    }

    public static void RestartCoroutine(this UnityEngine.MonoBehaviour monoBeh, System.String coroName)
    {
        // Stopping first leaves a single running instance of that name.
        monoBeh.StopCoroutine(coroName);
        monoBeh.StartCoroutine(coroName);
    }

    public static void RestartCoroutine(this UnityEngine.MonoBehaviour monoBeh, CoroutineTask task)
    {
        monoBeh.StopCoroutine(task.Method.Name);
        monoBeh.StartCoroutine(task.Method.Name);
    }
}
