// Stand-in for the Yandex AppMetrica analytics SDK: its configuration type, which nothing reads.
public class YandexAppMetricaConfig
{
}
