using Newtonsoft.Json;

public static class MyJSON
{
    public static T FromMyJson<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }
}
