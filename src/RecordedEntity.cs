/*
 * Empty common base, so different recorded items can be held together.
 */
namespace SimpleMQ.recovery
{
    public class RecordedEntity
    {        
    }
}
