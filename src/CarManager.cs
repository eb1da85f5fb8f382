public class CarManager
{
    public static readonly CarManager Instance = new CarManager();
    public Car currentCar = new Car { name = "Car1", maxSpeed = 160, acc = 4, brake = 10, fuel = 2 };
}

// the prefab's name in Resources; top speed in km/h, acceleration and brake in m/s², nitro fuel in seconds
public class Car
{
    public string name;
    public float maxSpeed, acc, brake, fuel;
}
