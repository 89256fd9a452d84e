<?xml version="1.0" encoding="UTF-8"?>
<!-- FAK report: persons and FAK-CAF totals per family allowance fund. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'FAK-CAF'"/>
      <xsl:with-param name="salary" select="'FAK-CAF-Salary'"/>
      <xsl:with-param name="details" select="false()"/>
    </xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
