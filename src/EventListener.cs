/// <summary>
/// Callback contract that receives a sender object and a list of parameters.
/// </summary>
public interface EventListener {
    void OnEventHandler(object o, System.Collections.Generic.List<object> paramList);
}
