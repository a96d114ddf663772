mergeInto(LibraryManager.library, {
  // Sends the page to the address that the game hands in.
  Redirect: function (url) {
    window.location.href = UTF8ToString(url);
  }
});
