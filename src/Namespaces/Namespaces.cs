// Namespaces the first-commit files import but take nothing from.
namespace Studio.Character { }
namespace Studio.Account { }
namespace Message { }
namespace Logic { }
