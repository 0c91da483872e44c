/*
 * Carries one forecast entry, deriving Fahrenheit from the stored Celsius value with integer
 * truncation.
 */
namespace PrineTec
{
    public class WeatherForecast
    {
        public DateTime Date { get; set; }

        public int TemperatureC { get; set; }

        public int TemperatureF => 32 + (int)(TemperatureC / 0.5556);

        public string? Summary { get; set; }
    }
}
