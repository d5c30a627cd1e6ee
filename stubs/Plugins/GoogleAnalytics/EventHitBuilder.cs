// Stand-in for the Google Analytics v4 plugin's event hit: category, action, label and value,
// set by chained calls; ToString gives "Category/Action/Label/Value".
public class EventHitBuilder
{
	string category = "", action = "", label = "";
	long value;

	public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
	public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
	public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
	public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }

	public override string ToString()
	{
		return category + "/" + action + "/" + label + "/" + value;
	}
}
