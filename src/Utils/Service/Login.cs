using System.Collections.Generic;
using System.Windows.Forms;
using DBMapper.Dictionaries;
using DBMapper;
using DBMapper.Service;

namespace Utils.Service
{
    /// <summary>
    /// Вспомогательный класс аутентификации пользователя приложения
    /// </summary>
    public static class Login
    {
        // Делегат для запроса пользователей
        public delegate List<object> LoadUsersMethod();
        // Делегат входа пользователя через проверку пароля
        public delegate bool LoginUserMethod(int userId, string password);
        /// <summary>
        /// Аутентификация вызывающего пользователя с паролем
        /// </summary>
        public static void Authentificate(LoadUsersMethod loadUsers, LoginUserMethod loginUser, string userIdField = "Id", string userNameField = "Name")
        {
            // Загрузить сведения о пользователях и выбрать пользователя для аутентификации
            // Спросить пароль и аутентифицировать пользователя
            LoginForm form = new LoginForm(loadUsers, loginUser, userIdField, userNameField);
            // The form keeps its own icon unless the application has one.
            if (App.Icon != null)
                form.Icon = App.Icon;
            // Blocks until the login form closes. The form gets both delegates and the field
            // names, "Id" and "Name" by default.
            form.ShowDialog();
        }
    }
}
