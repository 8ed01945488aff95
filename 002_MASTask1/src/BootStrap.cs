/*
 * Starts a JADE main container and launches three agents in it by class name: the server as
 * BoneServer and two players as Gamer1 and Gamer2. Any exception during startup is printed instead
 * of propagated.
 */
using System;
using System.Web;

using MASTask1;
namespace MASTask1
{
    class BootStrap
    {

        static void Main(string[] args)
        {
            try
            {
                jade.core.Runtime runtime = jade.core.Runtime.instance(); //запуск платформы
                jade.core.Profile profile = new jade.core.ProfileImpl(); //запуск профиля
                jade.wrapper.AgentContainer container = runtime.createMainContainer(profile); //запуск главного контейнера

                // The server's local name must be BoneServer because players address their
                // messages to exactly that name.
                container.createNewAgent("BoneServer", "MASTask1.BoneServer", new Object[2] { container, "-gui" }).start();//инициализация агента
                container.createNewAgent("Gamer1", "MASTask1.BoneGamer", new Object[2] { container, "-gui" }).start();//инициализация первого игрока
                container.createNewAgent("Gamer2", "MASTask1.BoneGamer", new Object[2] { container, "-gui" }).start();//инициализация второго игрока
            }
            catch (Exception exception)
            {
                Console.WriteLine("\n\t!!!Exception has occured {0}\n", exception); //вывод информации в консоль
                Console.WriteLine("termination... CTL+C  \n"); //завершение работы
            }
        }
    }
}
